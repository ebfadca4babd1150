/*
 * Stores and parses data the same way as IdPosString, but keeps the trailing text as a rotation
 * name and adds a rotation vector. RelationsMG and RelationsMO build instances through the
 * five-argument constructor. They pass an empty id, their stored positions, the rotation vector
 * from SysRot and the chosen rotation name.
 */
using UnityEngine;

namespace Utiles
{
	public class IdPosStringv2
	{
		MyVectInt posInt ;
		string nomRot ;
		string id ;//Cet élement d'id nous sera utile pour recuperer le type en sachant qu"il sera souvent certain
		Vector3 posVect;
		Vector3 rot ;
		
		public IdPosStringv2(string ident, MyVectInt pi, string nr)
		{
			posInt = pi;
			id =  ident;
			nomRot = nr;
		}
		
		public IdPosStringv2(MyVectInt pi, string ident)
		{
			posInt = pi;
			id =  ident;
			nomRot = string.Empty;
		}
		
		public IdPosStringv2(string ident, MyVectInt pi, Vector3 pv, string nr)
		{
			posInt = pi;
			id =  ident;
			nomRot = nr;
			posVect = pv;
		}
		/// <summary>
		/// Only this constructor sets rot, so every other one leaves rot at the zero vector. The
		/// two-argument, three-argument and text constructors also leave posVect at zero.
		/// </summary>
		public IdPosStringv2(string ident, MyVectInt pi, Vector3 pv, Vector3 rt, string nr)
		{
			posInt = pi;
			id =  ident;
			nomRot = nr;
			posVect = pv;
			rot = rt;
		}
		
		public IdPosStringv2(string texte)
		{
			id = string.Empty+texte[0]+texte[1];
			string reste = FonctionsUtiles.getLast (texte, 4);
			// When no text follows ']', there is no rotation name, so nomRot becomes empty.
			if(reste[reste.Length-1] == ']')
			{
				posInt = new MyVectInt (FonctionsUtiles.EnleverFin (reste));
				nomRot = string.Empty;
			}
			else
			{
				string[] morceaux = FonctionsUtiles.couper(reste, ']', 2) ;
				posInt = new MyVectInt (morceaux[0])  ;
				nomRot = morceaux[1];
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
		
		public string getNomRot()
		{
			return nomRot;
		}
		public Vector3 getRot()
		{
			return rot;
		}
		public void setPosInt(MyVectInt npi)
		{
			posInt = npi;
		}
		
		public void setId(string newId)
		{
			id = newId;
		}
		
		public void setNomRot(string newNr)
		{
			nomRot = newNr;
		}
		
		public void setPosVect(Vector3 npv)
		{
			posVect = npv;
		}
		public void setRot(Vector3 nr)
		{
			rot = nr;
		}
	}
}
