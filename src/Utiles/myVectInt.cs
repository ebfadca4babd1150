/*
 * Integer 3D vector with getters and setters, built from three ints or from text such as "1,2,-3".
 */
using UnityEngine;
namespace Utiles
{
	public class MyVectInt
	{
		private int x;
		private int y;
		private int z;
	
		public MyVectInt (int p_x, int p_y, int p_z)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}
	
		/// <summary>
		/// Expects exactly three comma-separated integers without parentheses; int.Parse throws on
		/// non-numeric pieces.
		/// </summary>
		public MyVectInt (string texte)
		{
			string[] composantes = FonctionsUtiles.couper (texte, ',', 3);
			x = int.Parse (composantes [0]);
			y = int.Parse (composantes [1]);
			z = int.Parse (composantes [2]);
		}
	
		public int getX ()
		{
			return x;
		}
	
		public int getY ()
		{
			return y;
		}
	
		public int getZ ()
		{
			return z;
		}
	
		public void setX (int newX)
		{
			x = newX;
		}

		public void setY(int newY){
			y = newY;
		}

		public void setZ(int newZ){
			z = newZ;
		}
		public void Affiche(){
			Debug.Log ("("+x.ToString()+","+y.ToString()+","+z.ToString()+")");
		}
	
	}
}
