using System.Collections;

namespace Evsarix.SinaWeibo
{
	public class SinaWeiboUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
	{
		// ============ START Warning Suppression ===========

		// Warning CS0168: Variable is declared but never used
		#pragma warning disable 168
		
		// Warning CS0219: Variable is assigned but its value is never used
		#pragma warning disable 219
		
		// Warning CS0414: Field is assigned but its value is never used
		#pragma warning disable 414

		// ============ END Warning Suppression ===========

		public SinaWeiboUnityMessageHandler ()
		{

		}

		public SinaWeiboSessionException ToException(Hashtable ht)
		{
			SinaWeiboSessionException e = null;

			if(ht != null)
			{
				string	reason = HashTableUtilExtension.OptString(ht, "reason", null);
				string	name = HashTableUtilExtension.OptString(ht, "name", null);

				// A missing name is null, which a string switch sends to default, so any absent or
				// unrecognised name yields the base session error.
				switch(name)
				{
				// Either name from the bridge maps to the cancelled type.
				case "SinaWeiboSessionCancelledException":
				case "EvsarixSinaWeiboSessionCancelledException":
					e = new SinaWeiboSessionCancelledException(reason);
					break;

				default:
					e = new SinaWeiboSessionException(reason);
					break;
				}
			}

			return e;
		}

		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
		{
			// Callbacks of other types are ignored.
			if(evsarixCallback is ISinaWeiboSessionCallback)
			{
				ISinaWeiboSessionCallback sinaWeiboSessionCallback = evsarixCallback as ISinaWeiboSessionCallback;
				// Without an "exception" table, the callback receives null here.
				SinaWeiboSessionException e = ToException(HashTableUtilExtension.OptTable(evsarixUnityMessage.Params, "exception", null));
				
				// Any other method is dropped without a callback.
				switch(evsarixUnityMessage.Method)
				{
				case "onSinaWeiboLogin":
					sinaWeiboSessionCallback.OnSinaWeiboLogin(e);
					break;
					
				case "onSinaWeiboLogout":
					sinaWeiboSessionCallback.OnSinaWeiboLogout(e);
					break;
				}
			}
		}
	}
}
