/*
 * Builds the level at start: a grid sized from the four bounds is filled with 1s at ranFillPercent
 * odds, then prefabs are spawned at sampled cells, offset by left and bottom, and the frame rate
 * is capped at 60.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GameWorld : MonoBehaviour {
	public int top;
	public int bottom;
	public int left;
	public int right;
	private int width;
	private int height;
	public GameObject rockPrefab;
	public GameObject landslidePrefab;
	public GameObject eggsPrefab;
	public GameObject speedUpPrefab;
	private float seed;
	private int[,] map;
	private List<int> mapList;
	[Range(0,100)]
	public int ranFillPercent;

	// Use this for initialization
	void Start () {
		height = top - bottom;
		width = right - left;
		seed = UnityEngine.Random.Range(0f,1f);
		GenerateMap();
		Application.targetFrameRate = 60;
	}

	void GenerateMap() {
		map = new int[width,height];
		mapList = new List<int>();
		RandomFillMap();
		createMap();
 	}
	void RandomFillMap() {
		// The grid's seed comes from a UnityEngine.Random float, while the choices in createMap
		// draw from UnityEngine.Random directly.
		System.Random pseudoRandom = new System.Random(seed.GetHashCode());

		for(int x = 0; x < width; x++) {
			for(int y = 0; y < height; y++) {
				map[x,y] = (pseudoRandom.Next(0,100) < ranFillPercent)? 1: 0;
			}
		}
	}

	void createMap() {
		if(map != null) {
			// Steps of 3: a width of 9 samples x 0, 3 and 6, so only one cell of each 3 by 3 block
			// is read.
			for(int x = 0; x < width; x+=3) {
				for(int y = 0; y < height; y+=3) {
					Vector2 tilePos = new Vector2 (left+x, bottom+y);
					if(map[x,y] == 1) {
						float rand = UnityEngine.Random.Range(0f,1f);
						// Filled cells give 70% rock and 30% landslide; an empty cell spawns
						// something 5% of the time, eggs for 80% of those and a speed-up for 20%.
						if(rand >= 0.3f) {
							Instantiate(rockPrefab, tilePos, Quaternion.identity);
						} else {
							Instantiate(landslidePrefab, tilePos, Quaternion.identity);
						}
					} else {
						float rand2 = UnityEngine.Random.Range(0f,1f);
						if(rand2 >= 0.95f) {
							float rand3 = UnityEngine.Random.Range(0f,1f);
							if(rand3 >=0.2) {
								Instantiate(eggsPrefab, tilePos, Quaternion.identity);
							} else {
								Instantiate(speedUpPrefab, tilePos, Quaternion.identity);
							}
						}
					}
				}
			} 
		}
	}
}
