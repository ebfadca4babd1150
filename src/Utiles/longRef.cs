/*
 * Wraps a long in a class so methods can update a shared counter.
 */
namespace Utiles
{
	public class longRef
	{
		public long valeur;
	}
}
