using System;
using System.Collections.Generic;
using System.Linq;

namespace Utiles
{
	public class ObjContainer
	{
		private HashSet<long> conteneur;
		private MyVectInt tMap;
		public ObjContainer(MyVectInt tailleMap)
		{
			tMap = tailleMap;
			conteneur = new HashSet<long>();
		}
		/// <summary>
		/// Adds the element.
		/// </summary>
		/// <param name="el">El.</param>
		public void addElement(IdPosStruct el)
		{
			// Encodes id and position as a single number, id*X*Y*Z + x*Y*Z + y*Z + z. With a
			// 10x10x10 map, id 2 at (1,2,3) gives 2000+100+20+3 = 2123. The id's product is
			// computed in long, so a large map and id do not wrap.
			long code = (long) int.Parse (el.getId ()) * tMap.getX () * tMap.getY () * tMap.getZ () + el.getPosInt ().getX () * tMap.getY () * tMap.getZ () + el.getPosInt ().getY () * tMap.getZ () + el.getPosInt ().getZ ();
			conteneur.Add (code);
		}
		/// <summary>
		/// Removes the element.
		/// </summary>
		/// <param name="el">El.</param>
		public void RemoveElement(IdPosStruct el)
		{
			// Must use the same encoding as addElement, or the removal misses the stored value.
			long code = (long) int.Parse (el.getId ()) * tMap.getX () * tMap.getY () * tMap.getZ () + el.getPosInt ().getX () * tMap.getY () * tMap.getZ () + el.getPosInt ().getY () * tMap.getZ () + el.getPosInt ().getZ ();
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
		public bool contient(IdPosStruct el)
		{
			// The same encoding again, so lookups match what addElement stored.
			long code = (long) int.Parse (el.getId ()) *tMap.getX()*tMap.getY()*tMap.getZ() + el.getPosInt().getX() * tMap.getY() * tMap.getZ() + el.getPosInt().getY() * tMap.getZ() + el.getPosInt().getZ();

			return conteneur.Contains (code);
		}
	}
}
