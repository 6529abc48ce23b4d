/// <summary>
/// The screen events that the GUI sends to GameController.guiEvent.
/// </summary>
public class GuiEvents {

	public enum GuiEventType {
		ChallengePanel,
		TapToStart,
	}
}
