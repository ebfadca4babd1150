using UnityEngine;
using UnityEngine.UI ;
using sydenor;
//Classe créeé par IdPosStringv2 en particulier qui permet l'insertion de chemins unilatéraux et obliques
namespace Utiles
{
	public class Ensemble
	{
		private bool All ;
		private int[] mfs ;

		public Ensemble(string texte)
		{
			// "ALL" matches every sub-face number; mfs stays null in that case and is never read.
			if(texte == "ALL")
			{
				All=true;
			}
			else if (texte[0] == '[')
			{//si le premier port et l'un de ceux la
				// A bracketed list "[a,b,c]" has one more value than it has commas. Anything else
				// must be a single integer.
				int nb = FonctionsUtiles.nombreDans(',',texte)+1;
				string contenu = FonctionsUtiles.getLast(texte,1);
				contenu = FonctionsUtiles.EnleverFin(contenu);
				string[] listemf = FonctionsUtiles.couper(contenu,',',nb);
				mfs = new int[nb];
				for(int i=0;i<nb;i++)
				{
					mfs[i]=int.Parse (listemf[i]);
				}
			}
			else
			{
				mfs = new int[1];
				mfs[0]=int.Parse (texte);
			}
		}

		public bool appartenance(int n)
		{
			if(All)
			{
				return true;
			}
			// A plain linear search is fine because these sets are small.
			for(int i=0;i<mfs.Length;i++)
			{
				if(mfs[i]==n)
				{
					return true;
				}
			}
			return false;
		}
	}
}
