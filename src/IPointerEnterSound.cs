/*
 * Plays the ButtonHover sound whenever the pointer enters this UI element.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class IPointerEnterSound : MonoBehaviour, IPointerEnterHandler
{
	public void OnPointerEnter(PointerEventData eventData)
	{
			SoundManager.PlaySFX(SoundManager.Load("ButtonHover"));
	}
	
}
