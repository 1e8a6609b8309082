/*
 * Fills a horizontal snap scroller with one item for each character in datas. The avatar of the
 * page the scroller stops on is shown in the preview image. UpdatePreview uses the page index
 * directly as a list index, so the page order must match datas.list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SelectCharacterUI : MonoBehaviour
{
	public CharacterData datas;
	public GameObject container;
	public GameObject itemPrefab;
	public Image previewImage;

	public HorizontalScrollSnap scrollView;

	void Start ()
	{
		AddCharSelector (datas);

		scrollView.EndDrag += UpdatePreview;
		UpdatePreview (scrollView._currentPage);
	}

	public void AddCharSelector (CharacterData data)
	{
		for (int i = 0; i < data.list.Count; i++) {
			CreateNewHeroItem (data.list [i]);
		}
	}

	public void UpdatePreview (int HeroID)
	{
		previewImage.sprite = datas.list [HeroID].avatarOn; 
	}

	public void CreateNewHeroItem (CharacterViewData charViewData)
	{
		GameObject go = Instantiate (itemPrefab); /* - Создание экземпляра */

		// After reparenting, scale and position are reset so the item sits in the container's
		// layout at normal size.
		go.transform.SetParent (container.transform);
		go.GetComponent<RectTransform> ().localScale = Vector3.one;
		go.GetComponent<RectTransform> ().localPosition = Vector3.zero;	

		go.transform.GetChild (0)
			.GetComponent<Image> ().sprite = charViewData.avatarOn;
	}
}
