/*
 * Builds and shows a scrollable ranking list, either from locally saved song scores or from a
 * ranking service response. Each entry becomes an instantiated row prefab under content and is
 * kept in items, so Clear can destroy them all. Enable resets the scroll to the top and shows the
 * popup, and every build method calls it before adding rows; rows are appended to whatever items
 * already holds, and Disable clears them. The highlight variants mark one row and move the content
 * so that row sits at the top. The online path sends a GET request and draws rows only when the
 * response arrives through GetDataRankingOnline.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupRanking : MonoBehaviour
{
    [Header("Data")]
    public CharacterData characterData;

    [Header("Button")]
    public Button btnExit;
    public Button btnFindMyRanking;

    [Header("Prefabs")]
    public GameObject itemPrefabs;
    public Transform content;
    public ScrollRect scrollRect;
    /// <summary>
    /// Rows currently in the list; every build method appends to it, and Clear destroys each row's
    /// object before emptying it.
    /// </summary>
    public List<PlayerUIRankSelection> items = new List<PlayerUIRankSelection>();
    /// <summary>
    /// Holds the shared record from SongDataManager itself, so the sorted list assigned below
    /// replaces that record's list.
    /// </summary>
    SongDataScore currentSongdata;

    public Sprite[] sprTop3;

	public void Enable(){
        // In ScrollRect normalized coordinates, 1 is the top, so each opening starts at the first
        // rank.
        scrollRect.verticalNormalizedPosition = 1;
		gameObject.SetActive(true);
	}

	public void Disable(){
        Clear();
		gameObject.SetActive(false);
	}

    public void Clear(){
        for (int i = 0; i < items.Count; i++) {
                Destroy(items[i].gameObject);
        }
        items.Clear();
    }

    public void CreateRankingOffline(Song song){
        Enable();
        // The name must match a loaded record, because GetSongData returns null otherwise.
        currentSongdata = SongDataManager.GetSongData(song.nameOfResource);

        // Writes the new order back into the shared record, so a later SaveSongData writes the
        // list to disk in this order.
        currentSongdata.songScore = 
            currentSongdata.songScore
            .OrderByDescending(x => x.score).ToList();
        for (int i = 0; i < currentSongdata.songScore.Count; i++) {
            GameObject go = Instantiate(itemPrefabs,content,false);
            PlayerUIRankSelection p = go.GetComponent<PlayerUIRankSelection>();
            // Ranks are list positions, so equal scores still get distinct ranks.
            p.SetRank(i+1);
            // idCharacter indexes characterData.list directly and must be within its range.
            p.SetAvatar(characterData.list[currentSongdata.songScore[i].idCharacter].avatarRank);
            p.SetName(currentSongdata.songScore[i].playerName);
            p.SetScore(currentSongdata.songScore[i].score);
            items.Add(p);
        }
    }

    public void CreateRankingOffline(Song song, int highlightSongScore){
        Enable();
        currentSongdata = SongDataManager.GetSongData(song.nameOfResource);

        // Ties on score put the earlier parsed date first; every date string must parse with
        // DateTime.Parse, or the sort throws.
        currentSongdata.songScore = 
            currentSongdata.songScore
            .OrderByDescending(x => x.score)
            .ThenBy(x => System.DateTime.Parse(x.date)).ToList();
        int scrollTo = 0;
        for (int i = 0; i < currentSongdata.songScore.Count; i++) {
            GameObject go = Instantiate(itemPrefabs,content,false);
            PlayerUIRankSelection p = go.GetComponent<PlayerUIRankSelection>();
            p.SetRank(i+1);
            p.SetAvatar(characterData.list[currentSongdata.songScore[i].idCharacter].avatarRank);
            p.SetName(currentSongdata.songScore[i].playerName);
            p.SetScore(currentSongdata.songScore[i].score);
            // Matches on the score value only, so if several entries share it, every one of them
            // is highlighted and the last one is scrolled to.
            if(currentSongdata.songScore[i].score == highlightSongScore){
                p.Highlight();
                scrollTo = i;
            }
            items.Add(p);
        }       
        // One row's step in the layout is the prefab height plus the spacing. For example, with
        // height 100, spacing 10 and scrollTo 4, the content moves by 440 so that the fifth row
        // reaches the top.
        float lengthRect = itemPrefabs.GetComponent<RectTransform>().sizeDelta.y + content.GetComponent<VerticalLayoutGroup>().spacing;
        scrollRect.content.anchoredPosition = new Vector2(0,scrollTo*(lengthRect));
    }

    public void CreateRankingOnline(int songID, System.Action callback){
        // The song id is appended to the query string. ServiceAPI runs callback whether or not the
        // request succeeds, but drawing happens only on success.
        ServiceAPI.instance.GET(ServiceConfig.BASE_URL, ServiceConfig.ACTION_GET_SONG_SCORE_RANKING+songID, GetDataRankingOnline, callback);
    }

    void GetDataRankingOnline(string data){
        ReceiveRankingData ranking = JsonUtility.FromJson<ReceiveRankingData>(data);
        // The popup is shown only after the response is parsed, so a failed request leaves it
        // hidden.
        Enable();
        DrawRankingOnline(ranking);
    }
    /// <summary>
    /// Ranks come from positions in list_ranking, and the player's row is the one whose id, name
    /// and score all match user.
    /// </summary>
    public void CreateHighlightRankingOnline(ReceiveAfterPostRankingData raprd, System.Action callback){
        Enable();
        int scrollTo = 0;
        for (int i = 0; i < raprd.data.list_ranking.Length; i++) {
            GameObject go = Instantiate(itemPrefabs,content,false);
            PlayerUIRankSelection p = go.GetComponent<PlayerUIRankSelection>();
            p.SetRank(i+1);
            p.SetAvatar(characterData.list[raprd.data.list_ranking[i].character_id].avatarRank);
            p.SetName(raprd.data.list_ranking[i].name);
            p.SetScore(raprd.data.list_ranking[i].score);
            if(raprd.data.user.id == raprd.data.list_ranking[i].id && raprd.data.user.name == raprd.data.list_ranking[i].name && raprd.data.user.score == raprd.data.list_ranking[i].score){
                p.Highlight();
                scrollTo = i;
            }
            items.Add(p);
        }  

        float lengthRect = itemPrefabs.GetComponent<RectTransform>().sizeDelta.y + content.GetComponent<VerticalLayoutGroup>().spacing;
        scrollRect.content.anchoredPosition = new Vector2(0,scrollTo*(lengthRect));
        // Runs synchronously, after the rows are built and the scroll is set.
        if(callback != null)
            callback();
    }

    /// <summary>
    /// Draws the top entries with their server ranks and then, if the player is not among them,
    /// appends the player's own row. At rank 21 that row follows directly; past 21, a placeholder
    /// row showing only "~~~" sits between them.
    /// </summary>
    void DrawRankingOnline(ReceiveRankingData rrd){
        bool isUserExistInTop20 = false;
        int scrollTo = 0;
        for (int i = 0; i < rrd.data.top20.Length; i++) {
            GameObject go = Instantiate(itemPrefabs,content,false);
            PlayerUIRankSelection p = go.GetComponent<PlayerUIRankSelection>();
            p.SetRank(rrd.data.top20[i].index_number);
            p.SetAvatar(characterData.list[rrd.data.top20[i].character_id].avatarRank);
            p.SetName(rrd.data.top20[i].name);
            p.SetScore(rrd.data.top20[i].score);
            // The player's row is found by token. When user_ranking is null, no row is highlighted
            // and nothing is appended below.
            if(rrd.data.user_ranking != null && rrd.data.top20[i].token == rrd.data.user_ranking.token){
                isUserExistInTop20 = true;
                p.Highlight();
                scrollTo = i;
            }
            items.Add(p);
        }

        Debug.Log(isUserExistInTop20);
        if(!isUserExistInTop20){
            if(rrd.data.user_ranking != null){
                if(rrd.data.user_ranking.index_number == 21){
                    GameObject go = Instantiate(itemPrefabs,content,false);
                    PlayerUIRankSelection p = go.GetComponent<PlayerUIRankSelection>();
                    p.SetRank(rrd.data.user_ranking.index_number);
                    p.SetAvatar(characterData.list[rrd.data.user_ranking.character_id].avatarRank);
                    p.SetName(rrd.data.user_ranking.name);
                    p.SetScore(rrd.data.user_ranking.score);
                    p.Highlight();
                    scrollTo = 21;
                    items.Add(p);
                }else if(rrd.data.user_ranking.index_number > 21){

                    GameObject go0 = Instantiate(itemPrefabs,content,false);
                    PlayerUIRankSelection p0 = go0.GetComponent<PlayerUIRankSelection>();
                    // The gap row reuses the prefab and hides the avatar, score and rank text, so
                    // only the name remains.
                    p0.img_avatar.gameObject.SetActive(false);
                    p0.txt_score.gameObject.SetActive(false);
                    p0.txt_rank.gameObject.SetActive(false);
                    p0.SetName("~~~");

                    GameObject go1 = Instantiate(itemPrefabs,content,false);
                    PlayerUIRankSelection p1 = go1.GetComponent<PlayerUIRankSelection>();
                    p1.SetRank(rrd.data.user_ranking.index_number);
                    p1.SetAvatar(characterData.list[rrd.data.user_ranking.character_id].avatarRank);
                    p1.SetName(rrd.data.user_ranking.name);
                    p1.SetScore(rrd.data.user_ranking.score);
                    p1.Highlight();
                    scrollTo = 23;
                    // The gap row is added before the player's row, so items keeps the on-screen
                    // order.
                    items.Add(p0);
                    items.Add(p1);
                }
            }
        }

        float lengthRect = itemPrefabs.GetComponent<RectTransform>().sizeDelta.y + content.GetComponent<VerticalLayoutGroup>().spacing;
        scrollRect.content.anchoredPosition = new Vector2(0,scrollTo*(lengthRect));
        Debug.Log("Loaded Ranking");
    }

    void DrawRankingWithHighlight(int highlightScore){

    }

    void FindMyRanking(){
        Debug.Log("Find My Ranking");
    }
}
