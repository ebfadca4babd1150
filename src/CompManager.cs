/*
 * Holds material arrays assigned in the inspector and returns one material for an id and an index.
 * Start puts each array into a jagged table at the index that matches its number and leaves the
 * other slots null. getMaterial parses the id as that index, then picks numMat inside the array.
 */
using UnityEngine;

public class CompManager : MonoBehaviour
{
	
	public Material[] Mats07;
	
	
	public Material[] Mats11;
	public Material[] Mats12;
	public Material[] Mats13;
	public Material[] Mats14;
	
	public Material[] Mats15;
	public Material[] Mats16;
	public Material[] Mats17;
	public Material[] Mats18;
	public Material[] Mats19;
	public Material[] Mats20;
	
	public Material[] Mats26;
	public Material[] Mats27;
	public Material[] Mats28;
	public Material[] Mats29;
	public Material[] Mats30;
	public Material[] Mats31;
	public Material[] Mats32;
	public Material[] Mats33;
	public Material[] Mats34;

	public Material[] Mats38;
	public Material[] Mats39;
	public Material[] Mats40;
	public Material[] Mats41;
	public Material[] Mats42;
	
	private Material[][] tabMats;
	
	
	void Start ()
	{
		// Size 43 makes the highest used index, 42, fit.
		tabMats = new Material[43][];
		
		tabMats[7] = Mats07;
		
		tabMats[11] = Mats11;
		tabMats[12] = Mats12;
		tabMats[13] = Mats13;
		tabMats[14] = Mats14;
		
		tabMats[15] = Mats15;
		tabMats[16] = Mats16;
		tabMats[17] = Mats17;
		tabMats[18] = Mats18;
		tabMats[19] = Mats19;
		tabMats[20] = Mats20;
		
		tabMats[26] = Mats26;
		tabMats[27] = Mats27;
		tabMats[28] = Mats28;
		tabMats[29] = Mats29;
		tabMats[30] = Mats30;
		tabMats[31] = Mats31;
		tabMats[32] = Mats32;
		tabMats[33] = Mats33;
		tabMats[34] = Mats34;
		
		tabMats[38] = Mats38;
		tabMats[39] = Mats39;
		tabMats[40] = Mats40;
		tabMats[41] = Mats41;
		tabMats[42] = Mats42;
	}
	
	//methodes
	public Material getMaterial(string id, int numMat)
	{
		// For example, id "07" and numMat 2 return Mats07[2]; an id whose slot was never set has
		// no array to index.
		return tabMats[int.Parse(id)][numMat];
	}
}
