/*
 * Pairs an id with an integer position and/or a Unity vector; equality and hashing use only the
 * integer position, so instances can key hash collections by grid cell.
 */
namespace Utiles{
	
	public class IdPosStruct{
		private MyVectInt posInt;
		private UnityEngine.Vector3 posVect;
		private string id;

	public IdPosStruct(MyVectInt pi, UnityEngine.Vector3 pv){
		this.posInt = pi;
		this.posVect = pv;

	}

		public IdPosStruct (string texte){
			// The first two characters become the id, so text shorter than two characters throws;
			// the position is built from the text's tail through getLast and EnleverFin.
			this.id = string.Empty + texte [0] + texte [1];
			string texteInt = FonctionsUtiles.getLast (texte, 4);
			posInt = new MyVectInt(FonctionsUtiles.EnleverFin(texteInt));
		}
		public IdPosStruct(MyVectInt pi, string ident){
			this.posInt = pi;
			this.id = ident;

		}

		public IdPosStruct (UnityEngine.Vector3 pv, string ident){
			this.posVect = pv;
			this.id = ident;
		}
	

		public MyVectInt getPosInt(){
			return posInt;
		}
			
		public UnityEngine.Vector3 getPosVect(){
			return posVect;
		}

		public string getId(){
			return id;
		}

		public void setPosInt(MyVectInt npi){
			this.posInt = npi;
		}

		public void setPosVect(UnityEngine.Vector3 npv){
			this.posVect = npv;
		}

		public void setId(string newId){
			this.id = newId;
		}

		public override int GetHashCode(){
			// Weights z by 32000 and y by 160; position (x=1, y=2, z=3) hashes to 96000+320+1 =
			// 96321.
			return posInt.getZ ()*200*160 + posInt.getY ()*160 + posInt.getX();
		}

		public override bool Equals(object obj){
			IdPosStruct autre = obj as IdPosStruct;
			if (autre == null) {
				return false;
			}
			// Compares only the integer coordinates; id and posVect are ignored.
			if (posInt.getX () == autre.getPosInt().getX () && posInt.getY () == autre.getPosInt().getY () && posInt.getZ () == autre.getPosInt().getZ()) {
				return true;
			} else {
				return false;
			}
		}
			
		
	}
}
