/*
 * Blinks three groups of arrow sprites in turn. Every quarter second, Update calls UpdateArrows,
 * which gives the on sprite to the group at the current index and the off sprite to every other
 * group, then moves the index on.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrows : MonoBehaviour {
	
	public SpriteRenderer[] firstArrows;
	public SpriteRenderer[] secondArrows;
	public SpriteRenderer[] thirdArrows;
	
	
	public Sprite onArrow;
	public Sprite offArrow;
	
	
	private List<SpriteRenderer[]> arrows;

	private int current = 0;
	void Awake() {
		
		
		// An unparented instance attaches itself under the game world and registers its transform
		// with GameManager.
		if(transform.parent == null)
		{
			transform.SetParent(GameManager.Instance.World);
			
			GameManager.Instance.mArrows = transform;
		}
		arrows = new List<SpriteRenderer[]>();
		arrows.Add(firstArrows);
		arrows.Add(secondArrows);
		arrows.Add(thirdArrows);
	}
	
	void UpdateArrows()
	{
		for(int j = 0; j < arrows.Count; j++)
		{
			for(int i = 0; i < arrows[j].Length; i++)
			{
				if(j == current)
				{
					arrows[j][i].sprite = onArrow;
				}
				else {
					arrows[j][i].sprite = offArrow;
				}
				
			}
		}
		// The index runs 0 to 3 but only three groups exist. So one step in four matches no group,
		// and every arrow is off before group 0 lights again.
		current = (current + 1) % 4;
	}
	
	const float blinkTime = 0.25f;
	float lastBlink;
	
	void Update() {
		
		lastBlink += Time.deltaTime;
		
		if(lastBlink > blinkTime)
		{
			UpdateArrows();
			lastBlink =0;
		}
		
	}
}
