/*
 * Keeps a static list of per-song score records, each backed by one JSON file under the app's
 * persistent data folder. Awake loads the song catalogue from Resources, sets the folder path, and
 * loads or creates every record, so the static methods work only after that Awake has run. Lookups
 * go by resource name, and unlocking or saving changes the in-memory record and rewrites its whole
 * file.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class SongDataManager : MonoBehaviour
{
    /// <summary>
    /// Other classes receive these same objects rather than copies, so edits they make are written
    /// out by the next save here.
    /// </summary>
    public static List<SongDataScore> songDatas = new List<SongDataScore>();
    SongList songList;
    static string path;
    void Awake() {
        songList = Resources.Load<SongList>("Datas/Songs");
        // The trailing separator lets the file paths below be built by plain concatenation.
        path = Path.Combine(Application.persistentDataPath, "Song/");
        LoadAllSongData();
        Debug.Log(songDatas.Count);
    }

    void LoadAllSongData(){
        songDatas.Clear();

        if(!Directory.Exists(path)){
            Directory.CreateDirectory(path);
            Debug.Log("Created new Directory ... " + path);
        }
        Debug.Log(path);
        string[] files = Directory.GetFiles(path);
        // Only songs listed in the catalogue are loaded, so other files in the folder are ignored.
        for (int i = 0; i < songList.list.Count; i++) {
            string p = path + songList.list[i].nameOfResource + ".json";
            SongDataScore s = new SongDataScore();
            // An existing file takes precedence over the catalogue, so its saved lock state and
            // scores are kept.
            if(File.Exists(p)){
                s = JsonUtility.FromJson<SongDataScore>(File.ReadAllText(p));              
                Debug.Log("Loaded data song " + songList.list[i].nameOfResource + " || " + p);
            }
            else{
                // A new record copies the catalogue's name and lock flag and is written at once,
                // so the next start loads it from disk.
                s.nameOfResource = songList.list[i].nameOfResource;
                s.isLock = songList.list[i].isLock;
                File.WriteAllText(p,JsonUtility.ToJson(s));
                Debug.Log("NULL Song data " + songList.list[i].nameOfResource);
            }
            songDatas.Add(s);
        }
        // After this sort, songDatas indexes follow ID order rather than catalogue order, and
        // UnlockSong(int) uses these indexes.
        songDatas = songDatas.OrderBy(x=>x.ID).ToList();
    }

    #region Create Song
    public static void CreateSongData(){
        return;
    }
    #endregion

    #region UnlockSong
        public static void UnlockSong(string nameOfResource){
            // The name must match a loaded record, because GetSongData returns null otherwise.
            SongDataScore songData = GetSongData(nameOfResource);
            songData.isLock = false;
            string p = path + songData.nameOfResource + ".json";
            File.WriteAllText(p,JsonUtility.ToJson(songData));
            Debug.Log("Update for unlock song data: " + songData.nameOfResource+" || "+p);
        }
        public static void UnlockSong(int indexSong){
            songDatas[indexSong].isLock = false;
            string p = path + songDatas[indexSong].nameOfResource + ".json";
            File.WriteAllText(p,JsonUtility.ToJson(songDatas[indexSong]));
            Debug.Log("Update for unlock song data: " + songDatas[indexSong].nameOfResource+" || "+p);
        }
    #endregion

    #region Save Song
    public static bool IsUserExist(string playerName, SongDataScore song){
        // Compares names exactly, including case, against every score entry of the song.
        for (int i = 0; i < song.songScore.Count; i++) {
            if(playerName == song.songScore[i].playerName){
                Debug.Log("Player name is exist");
                return true;
            }
        }
        return false;
    }
    #endregion

    #region GetData
        /// <summary>
        /// Searches linearly by resource name and returns the shared record itself, or null if
        /// nothing matches.
        /// </summary>
        public static SongDataScore GetSongData(string nameOfResource){
            SongDataScore songData = null;
            for (int i = 0; i < songDatas.Count; i++) {
                if(songDatas[i].nameOfResource == nameOfResource){
                    songData = songDatas[i];
                    return songData;
                }
            }
            return songData;
        }
    #endregion

    #region SaveSongData
    public static void SaveSongData(string nameOfResource, string playerName, int idCharacter, int newScore ){
         string p = path + nameOfResource + ".json";

        SongDataScore songData = GetSongData(nameOfResource);
        // Today's date, with a midnight time, is stored as text in the current culture's format,
        // and PopupRanking later parses it to order ties.
        DateTime timeNow = DateTime.Today;

        if(songData != null){
            // Scores are appended without replacing earlier ones, so one player can hold several
            // entries.
            songData.songScore.Add(new SongScore(playerName, idCharacter, newScore, timeNow.ToString()));
            File.WriteAllText(p,JsonUtility.ToJson(songData));
            Debug.Log("Saved song data: " + nameOfResource + ", " +idCharacter + " || "+p);
        }
        else{
            Debug.LogError("Error saved");
        }
    }
    #endregion

    /// <summary>
    /// Returns 0 for an unknown song or one with no scores. Otherwise it returns the largest score;
    /// for example, scores 120, 300 and 250 give 300.
    /// </summary>
    public static int GetHighscore(string nameOfResource){
        for (int i = 0; i < songDatas.Count; i++) {
            if(songDatas[i].nameOfResource == nameOfResource){
                if(songDatas[i].songScore.Count > 0){
                    return songDatas[i].songScore.Max(x=>x.score);
                }
            }
        }
        return 0;
    }
}
