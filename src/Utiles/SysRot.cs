/*
 * Maps rotation names to Euler-angle vectors. The table is built either from a resource text file
 * or from a type string plus a set of lines. The "normal" type gets six fixed entries; a custom
 * type parses one name and one vector from each line; any other file type leaves the table empty.
 * getRot looks a rotation up by name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using sydenor;

namespace Utiles
{
	/// <summary>
	/// Systeme de rotations, gere les rotations de cherche bloc 
	/// </summary>
	public class SysRot
	{
		//G D H B 
		private string[] nomRot;
		/// <summary>
		/// Parallel to nomRot: rots[i] is the angle for the name nomRot[i], and both hold n
		/// entries.
		/// </summary>
		private Vector3[] rots;

		/// <summary>
		/// type du systeme de rotation normal ou personnalise
		/// </summary>
		private string type;
		private int n;

		/// <summary>
		/// Initializes a new instance of the <see cref="Utiles.SysRot"/> class.
		/// id->nom du systeme de rotation sur fichier 
		/// </summary>
		/// <param name="id">Identifier.</param>
		public SysRot (string id)
		{
			StreamReader reader = new StreamReader (SceneMgr.getRessourcesFolder() + id + ".txt");
			string typeSysteme = string.Empty; 
			// Reads six lines and keeps only the sixth, which names the system type; the first
			// five are skipped.
			for(int i=0;i<6;i++)
			{
				typeSysteme = reader.ReadLine ();
			}
			if (typeSysteme=="personnalise") 
			{
				// For a custom system, the seventh line gives how many rotation lines follow.
				n = int.Parse(reader.ReadLine()) ; 
				type = "personnalise";
				rots = new Vector3[n];
				nomRot = new string[n];
				for (int i = 0; i < n; i++) 
				{
					string ligne = reader.ReadLine ();
					// Each line holds a name, then a '-', then a vector; the last character of the
					// obtenirJusqu result is trimmed to get the name.
					string t_nom = FonctionsUtiles.obtenirJusqu ('-', 0, ligne);
					int t_nom_lgth = t_nom.Length;
					// The offset for getLast is the untrimmed name length plus two, taken before
					// the trim below.
					t_nom_lgth =t_nom_lgth+2;
					t_nom = t_nom.Remove (t_nom.Length - 1);
					nomRot [i] = t_nom;
					string t_vect = FonctionsUtiles.getLast (ligne, t_nom_lgth);
					rots [i] = FonctionsUtiles.StringToVector3 (t_vect);
				}
			} 
			else if (typeSysteme == "normal") 
			{
				n = 6; 
				type = "normal";
				rots = new Vector3[n];
				nomRot = new string[n];

				nomRot [0] = "RG";
				nomRot [1] = "RD";
				nomRot [2] = "RH";
				nomRot [3] = "RB";
				nomRot [4] = "RDev";
				nomRot [5] = "RDer";

				rots [0] = new Vector3 (0f, -90f, 0f);
				rots [1] = new Vector3 (0f, 90f, 0f);
				rots [2] = new Vector3 (90f, 0f, 0f);
				rots [3] = new Vector3 (-90f, 0f, 0f);
				rots [4] = new Vector3 (0f, 0f, 0f);
				rots [5] = new Vector3 (0f,180f, 0f);
			} 
			else 
			{
				// n is 0 and both arrays stay unassigned, so getRot finds no entry.
				n = 0; 
				type = "inexistant";
			}
			reader.Close ();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Utiles.SysRot"/> class.
		/// </summary>
		/// <param name="tp">Tp.</param>
		/// <param name="tab">Tab.</param>
		public SysRot(string tp, string[] tab)
		{
			type = tp;
			// tab is not read for this type.
			if (type == "inexistant") 
			{
				n = 0;
			}
			else if (type == "normal") 
			{
				n = 6; 
				type = "normal";
				rots = new Vector3[n];
				nomRot = new string[n];
				nomRot [0] = "RG";
				nomRot [1] = "RD";
				nomRot [2] = "RH";
				nomRot [3] = "RB";
				nomRot [4] = "RDev";
				nomRot [5] = "RDer";
				rots [0] = new Vector3 (0f, -90f, 0f);
				rots [1] = new Vector3 (0f, 90f, 0f);
				rots [2] = new Vector3 (90f, 0f, 0f);
				rots [3] = new Vector3 (-90f, 0f, 0f);
				rots [4] = new Vector3 (0f, 0f, 0f);
				rots [5] = new Vector3 (0f,180f, 0f);
			}
			else 
			{
				// Any type other than "inexistant" or "normal" is parsed as custom lines, in the
				// same format as the file.
				n = tab.Length;
				type = "personnalise";
				rots = new Vector3[n];
				nomRot = new string[n];
				for (int i = 0; i < n;i++) 
				{
					string ligne = tab [i];
					string t_nom = FonctionsUtiles.obtenirJusqu ('-', 0, ligne);
					int t_nom_lgth = t_nom.Length;
					t_nom_lgth =t_nom_lgth+2;
					t_nom = t_nom.Remove (t_nom.Length - 1);
					nomRot [i] = t_nom;
					string t_vect =  FonctionsUtiles.getLast (ligne, t_nom_lgth);
					rots [i] = FonctionsUtiles.StringToVector3 (t_vect);
				}
			}
		}

		public Vector3 getRot(string nr)
		{
			for (int i = 0; i < n;i++) 
			{
				if (nomRot [i] == nr) 
				{
					return rots [i];
				}
			}
			// An unknown name falls back to the first entry.
			return rots [0];
		}
		public string getTypeSr()
		{
			return type;
		}
	}

}
