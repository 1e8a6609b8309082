/*
 * Asset holding the song catalogue. GetSongByID scans the list in order and returns the resource
 * name of the first match, or null if no song has that ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class SongList : ScriptableObject
{
	public int IDSelected;
	public List<Song> list = new List<Song> ();

	/// <summary>
	/// GetSoutce song audio by id song
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public string GetSongByID(int id)
	{
		for(int i = 0; i < list.Count; i++)
		{
			if (list[i].ID == id)
				return list[i].nameOfResource;
		}
		return null;
	}

	public void SaveSelected(int ID)
	{
		PlayerPrefs.SetInt("SelectedSong", ID);
	}

	public int GetSelected()
	{
		return PlayerPrefs.GetInt("SelectedSong");
	}
}
