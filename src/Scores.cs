/*
 * Stores run results in a plain text file under persistentDataPath and builds a top-five table
 * from it. SaveScore appends one line per run, made of the date, the run time and the level
 * separated by spaces. LoadScores parses those lines back, and LoadTopFive sorts them by run time
 * and formats the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public static class Scores
{
    public static void SaveScore(float runTime, int runLevel)
    {
        string path = Application.persistentDataPath + "/user.score";
        string savedString = "";

        if (File.Exists(path))
        {
            // The whole file is read and written back with the new line added, so earlier runs are
            // kept.
            savedString = File.ReadAllText(path);
        }

        // The date format contains no spaces, so LoadScores can split each line on single spaces
        // into exactly three fields.
        string newScore = System.DateTime.Now.ToString("dd/MM/yyyy") + " " + runTime.ToString() + " " + runLevel.ToString() + "\n";

        string data = savedString + newScore;

        File.WriteAllText(path, data);
    }

    static List<System.Tuple<string, float, int>> LoadScores()
    {
        string path = Application.persistentDataPath + "/user.score";

        List<System.Tuple<string, float, int>> scores = new List<System.Tuple<string, float, int>>();

        if (File.Exists(path))
        {
            string savedString = File.ReadAllText(path);
            
            foreach (string score in savedString.Split("\n"))
            {
                // Lines of four characters or fewer are skipped, which drops the empty piece after
                // the final newline.
                if (score.Length > 4)
                {
                    string[] scoreDetails = score.Split(" ");
                    string theDate = scoreDetails[0];
                    float theTime = float.Parse(scoreDetails[1]);
                    int theLevel = System.Convert.ToInt32(scoreDetails[2]);
                    scores.Add(System.Tuple.Create(theDate, theTime, theLevel));
                }

            }
            return scores;
        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            // A missing file yields a single placeholder row so the table still has something to
            // show.
            scores.Add(System.Tuple.Create("No scores found!", 0.0f, 0));
            return scores;
        }
    }

    public static string LoadTopFive()
    {
        List<System.Tuple<string, float, int>> scores = LoadScores();

        scores.Sort(delegate(System.Tuple<string, float, int> a, System.Tuple<string, float, int> b)
        {
            // b is compared to a, so the order is descending and the longest run time comes first.
            return b.Item2.CompareTo(a.Item2);
        });

        IEnumerable<System.Tuple<string, float, int>> topFive = System.Linq.Enumerable.Take(scores, 5);

        string returnString = "Level\t\tScore\t\tDate\n";
        foreach (System.Tuple<string, float, int> aScore in topFive)
        {
            // "n0" shows the run time rounded to a whole number, for example 123.6 as 124.
            returnString += aScore.Item3.ToString() + "\t\t" + aScore.Item2.ToString("n0") + "\t\t" + aScore.Item1 + "\n";
        }
        return returnString;
    }
}
