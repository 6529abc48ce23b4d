/*
 * Holds one played turn and parses a turn list stored as a flat semicolon-separated string with
 * four fields per turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class Turn{
    public string playerID;
    public int score;
    public int turnNum;
    public int turnLevel;
    
    public Turn(string playerID, int score, int turnNum, int turnLevel)
    {
        this.playerID = playerID;
        this.score = score;
        this.turnNum = turnNum;
        this.turnLevel = turnLevel;
    }

    public static List<Turn> ParseToList(string input)
    {
        List<Turn> list = new List<Turn>();
        string[] lineData = input.Split(';');
        Debug.Log("Length: " + lineData.Length);
        if(lineData.Length<4)
        {
            return list;
        }
        // Fields come in the order playerID;score;turnNum;turnLevel, so "a;5;1;1;b;7;2;1" gives
        // two turns. A trailing ';' or a short last group runs past the array end and stops the
        // loop, keeping the complete turns before it.
        for(int i=0;i<lineData.Length;i+=4)
        {
            try
            {

                list.Add(new Turn(lineData[i], int.Parse(lineData[i + 1]), int.Parse(lineData[i + 2]), int.Parse(lineData[i + 3])));
            }
            catch (System.IndexOutOfRangeException)
            {
                break;
            }
        }
        return list;
    }
}
