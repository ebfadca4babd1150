/*
 * Keeps a static registry of stair objects, so each stair can find its neighbours and fetch its
 * mesh and material. ForcStart has to run before the static methods, because it creates the three
 * lists and copies the inspector meshes, ids and materials into static fields. ajouter and enlever
 * keep stairs, posStairs and nomConfRot aligned index by index. They then call majMod on any stair
 * 8 units away along x or z. ajouterInit only registers an object, and majAll refreshes every
 * registered stair.
 */
using UnityEngine;
using System.Collections.Generic ;
using Utiles ;

namespace smanag{
	public class stairMgrMod : MonoBehaviour {
		
		public Mesh forme1 ;//marches
		public Mesh forme2 ;//virage
		public Mesh forme3 ;
		
		/// <summary>
		/// The id at index i selects material i in each of matsf1, matsf2 and matsf3, so the arrays
		/// are read in parallel.
		/// </summary>
		public string [] ids ;
		
		
		public Material [] matsf1  ; 
		
		public Material [] matsf2  ; 
		
		public Material [] matsf3  ; 
		
		
		/// <summary>
		/// These static copies let the static methods reach the data without an instance. Each
		/// ForcStart call overwrites them.
		/// </summary>
		static Mesh forme1Sta ;//marches
		static Mesh forme2Sta ;//virage
		static Mesh forme3Sta ;
		
		
		static string [] idsSta ;
		
		
		static Material [] matsf1Sta  ; 
		
		static Material [] matsf2Sta  ; 
		
		static Material [] matsf3Sta  ; 
		
		
		/// <summary>
		/// stairs, posStairs and nomConfRot are parallel lists, where the same index describes the
		/// same stair.
		/// </summary>
		static List<GameObject> stairs ;
		
		static List<string> nomConfRot ;
		
		
		static List<MyVectInt> posStairs ;
		
		
		// Use this for initialization
		void Start () {
			
		}
		
		public void ForcStart() {
			stairs = new List<GameObject>();
			
			nomConfRot = new List<string>();
			
			
			posStairs = new List<MyVectInt>();
			
			
			
			forme1Sta = forme1;
			forme2Sta = forme2;
			forme3Sta = forme3;
		
		
			// New arrays are filled element by element, so later reassignment of an inspector
			// array slot does not reach the static copy.
			idsSta = new string[ids.Length];
			
			
			matsf1Sta = new Material[matsf1.Length] ; 
		
			matsf2Sta = new Material[matsf2.Length] ; 
		
			matsf3Sta = new Material[matsf3.Length] ; 
		
			for(int i = 0 ; i < ids.Length ; i++){
				idsSta[i] = ids[i];
			}
			
			for(int i = 0 ; i < matsf1.Length ; i++){
				matsf1Sta[i] = matsf1[i];
			}
			
			for(int i = 0 ; i < matsf2.Length ; i++){
				matsf2Sta[i] = matsf2[i];
			}
			
			for(int i = 0 ; i < matsf3.Length ; i++){
				matsf3Sta[i] = matsf3[i];
			}
		}
		
		
		/// <summary>
		/// Nothing is refreshed here, neither this stair nor its neighbours, until majAll or a
		/// later neighbour change calls majMod.
		/// </summary>
		public static void ajouterInit(GameObject ob){
			stairs.Add(ob);

			posStairs.Add(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()));
			
			nomConfRot.Add(ob.GetComponent<ObjBasicScript>().getNomRot());
			
		}
		
		
		public static void ajouter(GameObject ob){
			stairs.Add(ob);

			posStairs.Add(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()));
			
			nomConfRot.Add(ob.GetComponent<ObjBasicScript>().getNomRot());
			
			
			// The new stair is refreshed first, then up to four neighbours on the same y. For
			// example, a stair at (0, 0, 0) checks (0, 0, 8), (0, 0, -8), (8, 0, 0) and (-8, 0,
			// 0).
			ob.GetComponent<stairSpec>().majMod();
			
			int indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()+8  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()-8  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX()+8 , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX()-8 , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
		}
		
		
		public static void enlever(GameObject ob){
			// An unregistered object gives -1 here, and RemoveAt then throws
			// ArgumentOutOfRangeException.
			int ind = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()));
			
			
			// Removing the same index from all three lists keeps them aligned.
			stairs.RemoveAt(ind);
			posStairs.RemoveAt(ind);
			nomConfRot.RemoveAt(ind);
			
			
			
			// Neighbours are refreshed after the removal, so their majMod no longer finds this
			// stair through contient.
			int indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()+8  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX() , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()-8  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX()+8 , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
			indVoisin = contient(new MyVectInt(ob.GetComponent<ObjBasicScript>().getPosInt().getX()-8 , ob.GetComponent<ObjBasicScript>().getPosInt().getY() , ob.GetComponent<ObjBasicScript>().getPosInt().getZ()  )  );
			if(indVoisin != -1){
				stairs[indVoisin].GetComponent<stairSpec>().majMod();
			}
			
		}
		
		
		/// <summary>
		/// Matches on exact integer coordinates by linear search and returns the first matching
		/// index, or -1. With duplicate positions, the earliest entry wins.
		/// </summary>
		public static int contient(MyVectInt pos){
			
			for(int i = 0 ; i < posStairs.Count ; i++){
				if(posStairs[i].getX() == pos.getX() && posStairs[i].getY() == pos.getY() && posStairs[i].getZ() == pos.getZ()){
					return i ;
				}
			}
			
			return -1 ;
		}
		
		
		
		/// <summary>
		/// 1 and 2 select their own mesh. Any other number, including 0 or a negative one, gets
		/// forme3Sta.
		/// </summary>
		public static Mesh getForme(int num){
			
			if(num == 1){
				return forme1Sta;
			}
			
			if(num == 2){
				return forme2Sta;
			}
			
			return forme3Sta;
			
		}
		
		
		/// <summary>
		/// An id that is not found falls back to index 0. For example, ids {"a", "b"} with id "c"
		/// gives each shape's first material.
		/// </summary>
		public static Material getMat(int forme , string id){
			
			int ind = 0 ;
			
			for(int i = 0 ; i < idsSta.Length ; i ++){
				
				if(id == idsSta[i]){
					ind = i ;
					break;
				}
				
			}
			
			if(forme == 1){
				return matsf1Sta[ind];
			}
			
			if(forme == 2){
				return matsf2Sta[ind];
			}
			
			return matsf3Sta[ind];
			
		}
		
		
		/// <summary>
		/// Only the first stair found at the position is checked. The result is true only if its
		/// rotation name equals nomConf.
		/// </summary>
		public static bool contientWConf(MyVectInt pos , string nomConf){
			
			
			for(int i = 0 ; i < posStairs.Count ; i++){
				if(posStairs[i].getX() == pos.getX() && posStairs[i].getY() == pos.getY() && posStairs[i].getZ() == pos.getZ()){
					if(nomConfRot[i] == nomConf){
						return true ;
					}else{
						return false;
					}
				}
			}
			
			return false ;
		}
		
		
		
		/// <summary>
		/// Calls majMod on each stair in registration order.
		/// </summary>
		public static void majAll(){
			for(int i = 0 ; i < stairs.Count ; i++){
				stairs[i].GetComponent<stairSpec>().majMod();
			}
		}
	}
}
