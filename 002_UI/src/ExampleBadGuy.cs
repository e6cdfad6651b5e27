/*
 * Defines two sortable entry types and a test component that sorts and logs sample scores.
 * WagerLevel ranks entries against the wager and level saved in CryptoPlayerPrefs, ScoreEntry
 * ranks by score alone, and BadGuyTest exercises only ScoreEntry at startup.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class WagerLevel : IComparable<WagerLevel>
{
    public int Level;
    public int Wager;
    public int Index;

    public WagerLevel(int lvl, int wgr, int index)
    {
        Level = lvl;
        Wager = wgr;
        Index = index;
    }

    /// <summary>
    /// Entries whose Wager matches the saved wager sort first; among those, the Level closer to the
    /// saved level comes first, and equally close ones count as equal.
    /// </summary>
    public int CompareTo(WagerLevel other)
    {
        if(other == null)
        {
            return 1;
        }
        // Both saved values are read again on every comparison, so a sort reflects whatever is
        // stored at that moment; a missing wager reads as 0.
        int wgr = CryptoPlayerPrefs.GetInt("Wager", 0);
        int lvl = CryptoPlayerPrefs.GetInt("Level");
        if(other.Wager != wgr && Wager != wgr)
        {
            return 0;
        }
        else if(other.Wager == wgr && Wager == wgr)
        {
            if(Mathf.Abs(Level - lvl) < Mathf.Abs(other.Level - lvl))
            {
                return -1;
            }
            // Example: with saved level 3, levels 2 and 4 are both one away and compare as 0.
            return Mathf.Abs(Level - lvl) > Mathf.Abs(other.Level - lvl) ? 1 : 0;
        }
        else if(other.Wager == wgr)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}

public class ScoreEntry : IComparable<ScoreEntry>
{
    public string Name;
    public int Score;

    public ScoreEntry(string n, int gold)
    {
        Name = n;
        Score = gold;
    }

    public int CompareTo(ScoreEntry other)
    {
        if(other == null)
        {
            return 1;
        }
        // A positive difference places this entry after the other, so List.Sort orders scores from
        // lowest to highest.
        return Score - other.Score;
    }
}

public class BadGuyTest : MonoBehaviour
{
    private List<ScoreEntry> scores;

    void Start()
    {
        scores = new List<ScoreEntry>();
        scores.Add(new ScoreEntry("Harvey", 50));
        scores.Add(new ScoreEntry("Magneto", 100));
        scores.Add(new ScoreEntry("Pip", 5));
        // For the three samples this yields Pip 5, Harvey 50, Magneto 100.
        scores.Sort();
        foreach(ScoreEntry t in scores)
        {
            print(t.Name + " " + t.Score);
        }
        scores.Clear();
    }
}
