/*
 * Serializable per-song record: ID, resource name, lock flag and scores.
 */
using System.Collections.Generic;

[System.Serializable]
public class SongDataScore
{
    public int ID;
    public string nameOfResource;
    public bool isLock;
    public List<SongScore> songScore = new List<SongScore>();
}
