/*
 * Creates sprite effects under a given parent, each sliding 16 units along x over `speed` seconds
 * and looping without end. Every effect is kept in a list so that delete_effect_all can destroy
 * all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//エフェクトの種類
public enum efftype { MENU_CLOUD }

public class anim_cont : MonoBehaviour
{
	List<GameObject> effects = new List<GameObject>();

	//==========================================================
	//エフェクトを作る
	public void effect_set(efftype type, Vector3 position, float scale, float speed, int order, GameObject parent)
	{
		GameObject eff = new GameObject(type.ToString());
		eff.transform.SetParent(parent.transform);
		eff.transform.localPosition = position;
		eff.transform.localScale = new Vector3(scale, scale, 1.0f);

		SpriteRenderer sr = eff.AddComponent<SpriteRenderer>();
		// The sprite path comes from the enum name, so MENU_CLOUD loads "effect/MENU_CLOUD".
		sr.sprite = Resources.Load<Sprite>("effect/" + type);
		sr.sortingOrder = order;

		//ゆらゆら動かす
		eff.transform.DOMove(eff.transform.position + new Vector3(16.0f, 0.0f, 0.0f), speed).SetLoops(-1);
		// Only effects made by this method are tracked, so delete_effect_all leaves every other
		// object alone.
		effects.Add(eff);
	}
	//エフェクトを全て消す
	public void delete_effect_all()
	{
		foreach (GameObject eff in effects)
		{
			Destroy(eff);
		}
		// The list is emptied after destroying, so a later call never destroys the same objects
		// again.
		effects.Clear();
	}
}
