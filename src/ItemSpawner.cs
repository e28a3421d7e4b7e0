/*
 * Holds spawn settings set in the Inspector; the class has fields only, with no behaviour.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour {
	
	public GameObject[] Items;
	public GameObject parent;
	public GameObject mover;
	public float distance = 1000f;
	public string itemName = "Item";
	public float betweenItems = 1.4f;
	public float betweenEachItemSet = 14f;
	public float itemsDurationOnEachSet = 14f;
}
