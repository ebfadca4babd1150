using System;
using System.Collections.Generic;
using System.Linq;

namespace Utiles
{
	/// <summary>
	/// Conteneur de conteneurs, utilise pour stocker les coordonnées des chunks
	/// </summary>
	public class CNsContainer
	{
		private HashSet<long> conteneur;
		private MyVectInt tMap;
		public CNsContainer(MyVectInt tailleMap)
		{
			tMap = tailleMap;
			conteneur = new HashSet<long>();
		}
		/// <summary>
		/// Adds the element.
		/// </summary>
		/// <param name="el">El.</param>
		public void addElement(MyVectInt el)
		{
			// Flattens a chunk coordinate to x*Y*Z + y*Z + z. With a 4x4x4 map, (1,2,3) gives
			// 16+8+3 = 27.
			long code = el.getX() * tMap.getY() * tMap.getZ() + el.getY() * tMap.getZ() + el.getZ();
			conteneur.Add (code);
		}
		/// <summary>
		/// Removes the element.
		/// </summary>
		/// <param name="el">El.</param>
		public void RemoveElement(MyVectInt el)
		{
			// Must match the encoding in addElement.
			long code = el.getX() * tMap.getY() * tMap.getZ() + el.getY() * tMap.getZ() + el.getZ();
			conteneur.Remove (code);
		}

		public int getNombreEl()
		{
			return conteneur.Count;
		}

		/// <summary>
		/// Contains the specified el.
		/// </summary>
		/// <param name="el">El.</param>
		public bool contient(MyVectInt el)
		{
			// Same flattening as addElement, so membership checks agree with stored values.
			long code = el.getX()*tMap.getY()*tMap.getZ() + el.getY() * tMap.getZ() + el.getZ();

			return conteneur.Contains (code);
		}
	}
}
