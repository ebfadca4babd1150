/*
 * Holds a pair of 2D points with getters, setters, and a debug log printing them as (x,y) - (x,y).
 */
using UnityEngine;
namespace Utiles{
	public class Cellule{
		Vector2 point1;
		Vector2 point2;
		
		public Cellule(Vector2 p1, Vector2 p2){
			point1 = p1;
			point2 = p2;
		}
		
		public void set1(Vector2 newValue){
			point1 = newValue;
		}
		
		public void set2(Vector2 newValue){
			point2 = newValue;
		}

		public Vector2 get1(){
			return point1;
		}

		public Vector2 get2(){
			return point2;
		}

		public void afficher(){
			Debug.Log ("("+point1.x+","+point1.y+") - ("+point2.x+","+point2.y+")");
		}
	}

}
