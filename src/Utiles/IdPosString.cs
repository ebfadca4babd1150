/*
 * Holds an element's two-character id, integer position, float position and an attribute string,
 * built from given values or parsed from a text line. Parsing takes the id from the first two
 * characters and splits the remainder at ']' into position and attribute.
 */
using UnityEngine;

namespace Utiles
{
	public class IdPosString
	{
		MyVectInt posInt ;
		string attrib ;
		string id ;
		Vector3 posVect;

		public IdPosString(string ident, MyVectInt pi, string at)
		{
			posInt = pi;
			id =  ident;
			attrib = at;
		}

		/// <summary>
		/// Constructors without a Vector3 argument leave posVect as the zero vector, Vector3's
		/// default.
		/// </summary>
		public IdPosString(MyVectInt pi, string ident)
		{
			posInt = pi;
			id =  ident;
			attrib = string.Empty;
		}

		public IdPosString(string ident, MyVectInt pi, Vector3 pv, string at)
		{
			posInt = pi;
			id =  ident;
			attrib = at;
			posVect = pv;
		}

		public IdPosString(string texte)
		{
			id = string.Empty+texte[0]+texte[1];
			string reste = FonctionsUtiles.getLast (texte, 4);
			// A remainder ending in ']' holds only the position, so the attribute stays empty.
			if(reste[reste.Length-1] == ']')
			{
				posInt = new MyVectInt (FonctionsUtiles.EnleverFin (reste));
				attrib = string.Empty;
			}
			else
			{
				string[] morceaux = FonctionsUtiles.couper(reste, ']', 2) ;
				posInt = new MyVectInt (morceaux[0])  ;
				attrib = morceaux[1];
			}

		}

		public MyVectInt getPosInt()
		{
			return posInt;
		}

		public Vector3 getPosVect()
		{
			return posVect;
		}
		
		public string getId()
		{
			return id;
		}

		public string getAttrib()
		{
			return attrib;
		}

		public void setPosInt(MyVectInt npi)
		{
			posInt = npi;
		}

		public void setId(string newId)
		{
			id = newId;
		}

		public void setAttrib(string newAttrib)
		{
			attrib = newAttrib;
		}

		public void setPosVect(Vector3 npv)
		{
			posVect = npv;
		}

	}
}
