/*
 * Shows the challenge match's per-round scores and result for TurnBaseController, which gets a
 * static handle to this panel in Awake and calls UpdateRoundUI with the turns played so far. Turns
 * are read in pairs: even indices belong to the player named in the first label, odd indices to
 * the second, and each pair's winner is tallied and highlighted. The caption becomes a match
 * result once six turns exist or the caller marks the match ended. Until then the Next button
 * restarts play through TurnBaseController.StartGame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 挑战模式 本轮结算 页面
/// </summary>
public class ChallengeResultPanel : MonoBehaviour {

    public GameObject panel;
    public UILabel panelCaptionLabel;
    public Transform[] roundScores;
    public Transform nextButton;

    public UILabel playerLabel1;
    public UILabel playerLabel2;
    
    void Awake()
    {
        TurnBaseController.resultPanel = this;
    }

    void Start()
    {
    }

    void Update()
    {
        //test
        if (Input.GetKeyDown(KeyCode.A))
        {
            GameController.GetInstance().guiEvent(GuiEvents.GuiEventType.ChallengePanel);
            // With the four test turns (1, 2, 33, 1), pair one goes to player 1 because 2 is not
            // below 1, and pair two goes to player 1 because 1 is below 33. With only four turns
            // the caption reads Your Turn.
            UpdateRoundUI(GetTestList(), true, false);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnHomeButtonPressed();
        } 
    }

    /// <summary>
    /// 暂时隐藏UI，供通知圈预留位置
    /// </summary>
    public void DismissResultPanel()
    {
        panel.SetActive(false);
    }
    List<Turn> GetTestList()
    {
        List<Turn> list = new List<Turn>();
        list.Add(new Turn("123", 1, 1, 1));
        list.Add(new Turn("234", 2, 1, 1));
        list.Add(new Turn("123", 33, 1, 1));
        list.Add(new Turn("234", 1, 1, 1));
        return list;
    }

    public void OnHomeButtonPressed()
    {
        // Home, also reached by Escape, leaves for HomePage only in the Rush scene; elsewhere it
        // just hides the panel.
        if (Application.loadedLevelName == "Rush")
        {
            Application.LoadLevel("HomePage");
        }
        else
        {
            panel.SetActive(false);
        }
    }

    public void OnNextButtonPressed()
    {
        TurnBaseController.instance.StartGame();
    }

    public void UpdateRoundUI (List<Turn> turnList, bool isPlayerTurn, bool isEndedMatch, bool isShowDetail = false) {
        nextButton.FindChild("Label").GetComponent<UILabel>().text = isPlayerTurn ? "Play" : "Quit Match";
        UISprite buttonSprite = nextButton.FindChild("Next").GetComponent<UISprite>();
        buttonSprite.spriteName = isPlayerTurn ? "ChallenceModeEnd_PlayIcon" : "ChallenceModeEnd_QuitIcon";
        // Resizes the icon to its atlas sprite's inner size so the swapped icon keeps its own
        // pixel dimensions.
        buttonSprite.transform.localScale = new Vector3(buttonSprite.GetAtlasSprite().inner.width, buttonSprite.GetAtlasSprite().inner.height);
        
        int player1Win = 0;
        int player2Win = 0;

        // isPlayer1 says whether the local player owns the even-indexed turns; it turns the pair
        // tally into You Win or You Lose, and it stays false when there are no turns.
        bool isPlayer1 = false;
        //双方头像更新
        if (turnList.Count != 0)
        {
            playerLabel1.text = turnList[0].playerID == TurnBaseController.playerID ? "You" : "Opponent";
            playerLabel2.text = turnList[0].playerID != TurnBaseController.playerID ? "You" : "Opponent";
            isPlayer1 = turnList[0].playerID == TurnBaseController.playerID;
        }
        else
        {
            playerLabel1.text = "You";
            playerLabel2.text = "Opponent";
        }
           

        for (int i = 0; i < roundScores.Length; i++)
        {
            UILabel scoreLabel = roundScores[i].FindChild("Score").GetComponent<UILabel>();
            scoreLabel.color = Color.white;
            //当前回合数据不存在
            if (turnList.Count == i)
            {
                scoreLabel.text = isPlayerTurn ? "Your Turn" : "Waiting";
            }
            else if (turnList.Count <= i)
            {
                scoreLabel.text = "-";
            }
            else
            {
                scoreLabel.text = turnList[i].score.ToString();
                if (i / 2 == 0)
                {
                    scoreLabel.text += " s";
                }
                else
                {
                    scoreLabel.text += " pts";
                }
                if (i % 2 == 1)
                {
                    int winner = 0;
                    // An odd index closes a pair with the turn before it. In the first pair, shown
                    // in seconds, the lower score wins and a tie goes to player 1; in later pairs,
                    // shown in points, the higher score wins and a tie goes to player 2.
                    switch (i)
                    {
                        case 1 :
                            winner = turnList[i].score < turnList[i - 1].score ? 2 : 1;
                            break;
                        default :
                            winner = turnList[i].score < turnList[i - 1].score ? 1 : 2;
                            break;
                    }
                    if (winner == 1)
                    {
                        player1Win++;
                    }
                    else if (winner == 2)
                    {
                        player2Win++;
                    }
                    if (winner != 0)
                    {
                        //竞速模式用时少者胜出
                        if (i / 2 == 0)
                        {
                            // Highlights the winner yellow, as the later pairs do.
                            scoreLabel.color = winner == 1 ? Color.white : Color.yellow;
                            roundScores[i - 1].FindChild("Score").GetComponent<UILabel>().color = winner == 1 ? Color.yellow : Color.white;
                        }
                        //计时模式用时多者胜出
                        else
                        {
                            scoreLabel.color = winner == 1 ? Color.white : Color.yellow;
                            roundScores[i - 1].FindChild("Score").GetComponent<UILabel>().color = winner == 1 ? Color.yellow : Color.white;
                        }
                    }

                }
            }
        }

        Debug.Log(player1Win + " " + player2Win);
        // The outcome counts pairs won, not total score, and the Next button is hidden once the
        // outcome is shown.
        if (turnList.Count >= 6 || isEndedMatch)
        {

            if (player1Win == player2Win)
            {
                panelCaptionLabel.text = "DRAW";
            }
            else if (player1Win > player2Win)
            {
                if (isPlayer1)
                {
                    panelCaptionLabel.text = "You Win";
                }
                else
                {
                    panelCaptionLabel.text = "You Lose";
                }
            }
            else if (isPlayer1)
            {
                panelCaptionLabel.text = "You Lose";
            }
            else
            {
                panelCaptionLabel.text = "You Win";
            }
            nextButton.gameObject.SetActive(false);
        }
        else
        {
            panelCaptionLabel.text = isPlayerTurn ? "Your Turn" : "Waiting";
            nextButton.gameObject.SetActive(true);
        }
    }
}
