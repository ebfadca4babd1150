/*
 * Keeps a static, scene-wide registry of stair objects along with the meshes and materials they
 * are drawn with. ForcStart must run first, because it creates the lists and copies the inspector
 * meshes and arrays into the static fields that every static method reads. Each stair lives in
 * three parallel lists (object, integer grid position, rotation configuration name) that share one
 * index, so every add and remove touches all three together. Adding or removing a stair calls maj
 * on the four neighbours 8 units away along x and z. Lookups by position are linear scans.
 */
using UnityEngine;
using System.Collections.Generic;

namespace smanag
{
	public class stairsMgr : MonoBehaviour
	{
		public Mesh forme1;
		public Mesh forme2;
		public Mesh forme3;
		/// <summary>
		/// Material keys: the index of an id here selects the material at that same index in
		/// matsf1, matsf2 and matsf3, so those arrays need at least as many entries.
		/// </summary>
		public string[] ids;
		public Material[] matsf1;
		public Material[] matsf2;
		public Material[] matsf3;
		/// <summary>
		/// Static copies filled by ForcStart, so that static methods can reach the inspector assets
		/// without an instance.
		/// </summary>
		private static Mesh forme1Sta;
		private static Mesh forme2Sta;
		private static Mesh forme3Sta;
		private static string[] idsSta;
		private static Material[] matsf1Sta;
		private static Material[] matsf2Sta;
		private static Material[] matsf3Sta;

		/// <summary>
		/// Parallel lists: entry i of stairs, nomConfRot and posStairs all describe the same stair.
		/// </summary>
		private static List<GameObject> stairs;
		private static List<string> nomConfRot;
		private static List<Utiles.MyVectInt> posStairs;

		void Start ()
		{

		}

		public void ForcStart()
		{
			stairs = new List<GameObject>();
			nomConfRot = new List<string>();
			posStairs = new List<Utiles.MyVectInt>();
			forme1Sta = forme1;
			forme2Sta = forme2;
			forme3Sta = forme3;
			// New arrays are built and filled element by element, so later changes to the
			// inspector arrays do not reach the static ones. Calling ForcStart again also empties
			// the registry.
			idsSta = new string[ids.Length];
			matsf1Sta = new Material[matsf1.Length];
			matsf2Sta = new Material[matsf2.Length];
			matsf3Sta = new Material[matsf3.Length];
			for (int i = 0; i < ids.Length; i++) {
				idsSta [i] = ids [i];
			}
			for (int i = 0; i < matsf1.Length; i++) {
				matsf1Sta [i] = matsf1 [i];
			}
			for (int i = 0; i < matsf2.Length; i++) {
				matsf2Sta [i] = matsf2 [i];
			}
			for (int i = 0; i < matsf3.Length; i++) {
				matsf3Sta [i] = matsf3 [i];
			}
		}


		/// <summary>
		/// Registers a stair without calling maj on it or on any neighbour. majAll can refresh
		/// everything after a batch of such calls.
		/// </summary>
		public static void ajouterInit (GameObject ob)
		{
			stairs.Add (ob);
			// The key is a new MyVectInt built from the three integer coordinates, so it keeps the
			// position the stair had when it was registered.
			posStairs.Add (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			nomConfRot.Add (ob.GetComponent<ObjBasicScript> ().getNomRot ());
		}

		public static void ajouter (GameObject ob)
		{
			stairs.Add (ob);
			posStairs.Add (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			nomConfRot.Add (ob.GetComponent<ObjBasicScript> ().getNomRot ());

			// The new stair refreshes first, then each stair directly adjacent along z and x.
			// Stairs at a different y are not touched. Example: a stair added at (16, 0, 8)
			// refreshes any stairs found at (16, 0, 16), (16, 0, 0), (24, 0, 8) and (8, 0, 8).
			ob.GetComponent<stairSpec> ().maj ();
			int ind;

			ind = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ () + 8));
			if (ind != -1) {
				stairs [ind].GetComponent<stairSpec> ().maj ();
			}

			ind = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ () - 8));
			if (ind != -1) {
				stairs [ind].GetComponent<stairSpec> ().maj ();
			}

			ind = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX () + 8, ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			if (ind != -1) {
				stairs [ind].GetComponent<stairSpec> ().maj ();
			}

			ind = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX () - 8, ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			if (ind != -1) {
				stairs [ind].GetComponent<stairSpec> ().maj ();
			}
		}

		/// <summary>
		/// The stair must be registered at the position it reports now, because the index comes
		/// from that lookup.
		/// </summary>
		public static void enlever (GameObject ob)
		{

			int ind = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			// Removing at the same index from all three lists keeps them aligned. This happens
			// before the neighbour refresh, so a position lookup during that refresh no longer
			// finds the removed stair.
			stairs.RemoveAt (ind);
			posStairs.RemoveAt (ind);
			nomConfRot.RemoveAt (ind);

			int indVoisin;
			indVoisin = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ () + 8));
			if (indVoisin != -1) {
				stairs [indVoisin].GetComponent<stairSpec> ().maj ();
			}

			indVoisin = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ () - 8));
			if (indVoisin != -1) {
				stairs [indVoisin].GetComponent<stairSpec> ().maj ();
			}

			indVoisin = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX () + 8, ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			if (indVoisin != -1) {
				stairs [indVoisin].GetComponent<stairSpec> ().maj ();
			}

			indVoisin = contient (new Utiles.MyVectInt (ob.GetComponent<ObjBasicScript> ().getPosInt ().getX () - 8, ob.GetComponent<ObjBasicScript> ().getPosInt ().getY (), ob.GetComponent<ObjBasicScript> ().getPosInt ().getZ ()));
			if (indVoisin != -1) {
				stairs [indVoisin].GetComponent<stairSpec> ().maj ();
			}

		}

		/// <summary>
		/// Compares all three coordinates and returns the index of the first match, so a later
		/// entry with a duplicate position is never found. Returns -1 when nothing matches or the
		/// registry is empty.
		/// </summary>
		public static int contient(Utiles.MyVectInt pos)
		{
			for (int i = 0; i < posStairs.Count; i++) {
				if (posStairs [i].getX () == pos.getX () && posStairs [i].getY () == pos.getY () && posStairs [i].getZ () == pos.getZ ()) {
					return i;
				}
			}
		
			return -1;
		}

		/// <summary>
		/// Any value other than 1 or 2, including 0 or a negative number, yields the third mesh.
		/// </summary>
		public static Mesh getForme(int num)
		{
			if (num == 1) {
				return forme1Sta;
			} else if (num == 2) {
				return forme2Sta;
			} else {
				return forme3Sta;
			}
		}

		/// <summary>
		/// Finds the id's index in idsSta, then takes that slot from the shape's material array,
		/// falling back to the third array for shapes other than 1 and 2, as getForme does.
		/// </summary>
		public static Material getMat(int forme, string id)
		{
			// An id that is not in the list keeps index 0. Example: with ids {a, b}, getMat(2, b)
			// returns matsf2Sta[1] and getMat(7, x) returns matsf3Sta[0].
			int ind = 0;
			for (int i = 0; i < idsSta.Length; i++) {
				if (id == idsSta [i]) {
					ind = i;
					break;
				}
			}
			if (forme == 1) {
				return matsf1Sta [ind];
			} else if (forme == 2) {
				return matsf2Sta [ind];
			} else {
				return matsf3Sta [ind];
			}
		}

		/// <summary>
		/// Returns true only if the first stair at this position has exactly this configuration
		/// name. The break stops at that first match, so a later duplicate at the same position is
		/// never checked.
		/// </summary>
		public static bool contientWConf(Utiles.MyVectInt pos, string nomConf)
		{
			for (int i = 0; i < posStairs.Count; i++) {
				if (posStairs [i].getX () == pos.getX () && posStairs [i].getY () == pos.getY () && posStairs [i].getZ () == pos.getZ ()) {
					if (nomConfRot [i] == nomConf) {
						return true;
					}
					else
					{
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Calls maj on every registered stair, in registration order.
		/// </summary>
		public static void majAll()
		{
			for (int i = 0; i < stairs.Count; i++) {
				stairs [i].GetComponent<stairSpec> ().maj ();
			}
		}

	}
}
