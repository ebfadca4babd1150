/*
 * Keeps a level's placed cubes and objects in two forms that must stay in step: in-memory lookup
 * containers that answer presence and collision queries, and the text file map.txt, which the
 * editing methods rewrite in place. Start loads the map size and each inventory object's size and
 * corner offset, while ConfigurerTabPerf and ConfigurerInvInit fill the containers and the lists
 * of initially hidden layers and cubes from string arrays. Ajouter and Enlever update the
 * containers first, then edit the file. In the file, entries are sorted by Y, then X, then Z, and
 * are stored as offsets from an earlier entry, so an insertion or removal often rewrites a
 * neighbouring entry too. Every file method shares the static cursor pst, and each scan of the
 * file starts by setting it to 0.
 */
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Utiles;

namespace Jeu {
	/// <summary>
	/// All state is static, so one instance's Start sets it up for every caller, and the static
	/// methods depend on Start having run first.
	/// </summary>
	public class Map : MonoBehaviour {

		/// <summary>
		/// Shared cursor into map.txt. Reads go through FonctionsUtiles.MyRead and MyReadLine with
		/// this reference, and the code later steps back with sums such as pst.valeur - line.Length
		/// - 1. It therefore treats pst.valeur as the offset just past the last character read.
		/// ReplaceThenWrite and MyWriteMap write at whatever offset it holds, so callers set it
		/// before calling them.
		/// </summary>
		private static longRef pst;
		/// <summary>
		/// Map extent from the first line of map.txt. CNestCache uses it as the outer bound, and
		/// genererCouche and DemantelerCouche divide it by 8 to get the number of cube columns and
		/// rows.
		/// </summary>
		private static MyVectInt mapSize;
		/// <summary>
		/// The initializer runs when the type is first used; Start recomputes the same path and
		/// replaces any value set earlier through setPathMap.
		/// </summary>
		private static string pathMap = sydenor.SceneMgr.getLevelFolder() + "map.txt";
		/// <summary>
		/// Number of filled slots in the four parallel inventory arrays; every inventory lookup
		/// loops only up to it.
		/// </summary>
		private static int nObjInv = 0;

		/// <summary>
		/// Parallel arrays indexed alike: slot i holds the whole inventory line of the i-th objet
		/// entry, its size, its geometric corner offset and its normal-cube flag. Lookups compare a
		/// requested id against the stored line with ==, so only an exact match finds a slot.
		/// </summary>
		private static string[] idObjetsInv;
		private static MyVectInt[] posCg;
		private static MyVectInt[] taille;
		private static bool[] cubeNormal;
		/// <summary>
		/// Capacity of the inventory arrays, set in Start; the inventory may hold at most this many
		/// objet lines.
		/// </summary>
		public static int limite;

		/// <summary>
		/// Layers and single cubes that start hidden, built by ConfigurerInvInit; aEuI compares
		/// newly enclosed cubes against them.
		/// </summary>
		private static IdPosString[] tabCouchesInv;
		private static IdPosString[] tabCNsInv;

		/// <summary>
		/// tabCNsPerfPos holds only the positions of normal cubes, tabCNsPerf holds normal cubes
		/// with their ids, and tabObjPerf holds every other object. AjouterTabPerf and
		/// EnleverTabPerf change both cube containers together so that position-only and id-aware
		/// queries agree.
		/// </summary>
		private static CNsContainer tabCNsPerfPos;
		private static ObjContainer tabCNsPerf;
		private static ObjContainer tabObjPerf;

		/// <summary>
		/// carMaxId is the number of leading characters taken as an entry's id: one less than the
		/// digit count of obtenirMaxIdInv, so a maximum of 100 (3 digits) gives 2.
		/// </summary>
		private static string carMaxIdStr;
		private static int carMaxId;

		/// <summary>
		/// Built the same way from obtenirMaxColsInv: a maximum of 100 gives 2.
		/// </summary>
		private static string maxColsString;
		private static int carMaxCols;

		/// <summary>
		/// Order matters here: the path must be set before map.txt is opened, and limite must be
		/// known before the arrays are allocated. Only inventory lines whose nature is objet take a
		/// slot; all other lines are skipped.
		/// </summary>
		private void Start(){
			nObjInv = 0;
			pathMap = sydenor.SceneMgr.getLevelFolder () + "map.txt";

			carMaxIdStr = FonctionsUtiles.obtenirMaxIdInv ().ToString ();
			carMaxId = carMaxIdStr.Length - 1;

			maxColsString = FonctionsUtiles.obtenirMaxColsInv ().ToString ();
			carMaxCols = maxColsString.Length - 1;

			limite = FonctionsUtiles.obtenirMaxPosRelLAB ();
			pst = new longRef();
			pst.valeur = 0;
			// Only the first line, the map size, is read here; the editing methods read the rest
			// of the file on demand.
			using (StreamReader readFile = new StreamReader (pathMap)) {
				mapSize = new MyVectInt(readFile.ReadLine());
			}

			idObjetsInv = new string[limite];
			posCg = new MyVectInt[limite];
			taille = new MyVectInt[limite];
			cubeNormal = new bool[limite];
			using (StreamReader readFile = new StreamReader (sydenor.SceneMgr.getLevelFolder () + "inventaire.txt")) {
				string line = readFile.ReadLine();

				while(line != null){
					if(FonctionsUtiles.getNature(line) == "objet"){
						idObjetsInv[nObjInv] = line;
						taille[nObjInv] = FonctionsUtiles.getTaille(line);
						posCg[nObjInv] = FonctionsUtiles.getPosCg(line);
						cubeNormal[nObjInv] = FonctionsUtiles.getCN(line);
						nObjInv++;
					}
					
					line = readFile.ReadLine();
				}
			}
		}

		/// <summary>
		/// Returns the indices of the group members whose role the piece could fill. A member i
		/// qualifies when its id equals the piece's id, or when it is the wildcard cn and the piece
		/// is a normal cube. Every other member j must then be present at grp.getPosMap(i, j, piece
		/// position). The list starts as {-1}, so no match yields {-1}, and the first hit
		/// overwrites that slot; hits at 0 and 2 give {0, 2}.
		/// </summary>
		public static int[] testAppGroupe(IdPosStruct ip, Groupe grp){
			List<int> lst = new List<int> ();
			lst.Add (-1);

			int nbTrouves = 0;

			// Decided once, before the loop, whether cn members may stand in for the piece.
			bool EstUnCube = FonctionsUtiles.getCN (ip.getId ());

			for (int i = 0; i < grp.getNbreElements(); i++) {

				bool toComp = false;
				if (grp.getElement (i).getId () == ip.getId ()) {
					toComp = true;
				}
				else if(EstUnCube && grp.getElement (i).getId ()=="cn"){
					toComp = true;
				}
					
				if (toComp) {
					bool isIt = true;
					// One absent member rejects this role, so the inner loop stops at the first
					// one missing.
					for (int j = 0; j < grp.getNbreElements(); j++) {
						if (j != i) {
							MyVectInt compPos = grp.getPosMap (i, j, ip.getPosInt ());
							if (!IsThere (new IdPosStruct (compPos, grp.getElement (j).getId ()))) {
								isIt = false;
								break;
							}
						}
					}
					if (isIt) {
						// nbTrouves only tells the first hit, which replaces the -1, apart from
						// later hits, which are appended.
						if (nbTrouves == 0) {
							lst [0] = i;
							nbTrouves++;
						} else {
							lst.Add (i);
						}
					}
				}
			}
			return lst.ToArray ();
		}

		/// <summary>
		/// Turns the position of an object's far corner into the object's reference position: far
		/// corner minus size plus one, plus the geometric corner offset, on each axis. For size
		/// (2,3,1), corner offset (1,1,0) and far corner (10,10,10) the result is (10,9,10). If the
		/// id matches no inventory slot, index stays 0 and slot 0's size and offset are used.
		/// </summary>
		private static MyVectInt getPos(MyVectInt posCoinOppose, string id){
			int index = 0;
			for (int i = 0; i < nObjInv; i++) {
				if (idObjetsInv [i] == id) {
					index = i;
					break;
				}
			}

			MyVectInt coinGeometrique = posCg [index];
			MyVectInt dim = taille [index];

			return new MyVectInt (
				posCoinOppose.getX () - dim.getX () + 1 + coinGeometrique.getX (),
				posCoinOppose.getY () - dim.getY () + 1 + coinGeometrique.getY (),
				posCoinOppose.getZ () - dim.getZ () + 1 + coinGeometrique.getZ ()
			);
		}

		/// <summary>
		/// Gives the map position of one unit cell of an object. The object's position minus its
		/// corner offset is the cell at (0,0,0), and the cell offset microcube is added to that.
		/// With position (10,9,10), corner offset (1,1,0) and cell (1,0,1) the result is (10,9,11).
		/// An unknown id falls back to slot 0 as in getPos.
		/// </summary>
		private static MyVectInt getPosMicroCube(MyVectInt posObjet, string id, MyVectInt microcube){
			int index = 0;
			for (int i = 0; i < nObjInv; i++) {
				if (idObjetsInv [i] == id) {
					index = i;
					break;
				}
			}

			MyVectInt coinGeometrique = posCg [index];

			return new MyVectInt (
				posObjet.getX () - coinGeometrique.getX () + microcube.getX (),
				posObjet.getY () - coinGeometrique.getY () + microcube.getY (),
				posObjet.getZ () - coinGeometrique.getZ () + microcube.getZ ()
			);
		}

		/// <summary>
		/// Lists what the piece idposentiere would collide with, leaving out the single entry
		/// except. It sweeps every reference position at which a normal cube, and then each
		/// non-cube inventory object, would overlap the piece. At each position it asks the lookup
		/// containers whether that thing is present. Cube hits come first, with id cn, followed by
		/// object hits with their own ids; with no hit at all it returns TABNULL.
		/// </summary>
		public static IdPosStruct[] Checkheurt(IdPosStruct idposentiere, IdPosStruct except){

			int nbPosCN = 0;

			MyVectInt tailleEntiere = FonctionsUtiles.getTaille (idposentiere.getId ());
			MyVectInt tailleCN = FonctionsUtiles.getTaille ("00");
			// Two boxes of sizes a and b overlap at a + b - 1 offsets per axis, so a piece of size
			// (2,1,2) against a cube of size (1,1,1) gives 2*1*2 = 4 positions.
			nbPosCN = (tailleEntiere.getX () + tailleCN.getX () - 1) * (tailleEntiere.getY () + tailleCN.getY () - 1) * (tailleEntiere.getZ () + tailleCN.getZ () - 1);

			MyVectInt[] poss = new MyVectInt[nbPosCN];

			// Loops run Y outermost, then X, then Z, and ind packs them in that order as i*(X
			// span*Z span) + j*(Z span) + k, so each slot of poss is filled exactly once.
			for (int i = 0; i < tailleEntiere.getY () + tailleCN.getY () - 1; i++) {
				for (int j = 0; j < tailleEntiere.getX () + tailleCN.getX () - 1; j++) {
					for (int k = 0; k < tailleEntiere.getZ () + tailleCN.getZ () - 1; k++) {
						int ind = i*(tailleEntiere.getX () + tailleCN.getX () - 1)*(tailleEntiere.getZ () + tailleCN.getZ() - 1) + j*(tailleEntiere.getZ () + tailleCN.getZ() - 1) + k;
						// Each overlap offset is first placed as a cell of the piece, then read as
						// the far corner of a cube of type 00, which getPos turns into that cube's
						// reference position.
						poss [ind] = getPos (getPosMicroCube (idposentiere.getPosInt (), idposentiere.getId (), new MyVectInt (j, i, k)), "00");
					}
				}
			}

			bool[] heurteCN = new bool[poss.Length];
			int nbCN = 0;
			for (int i = 0; i < poss.Length; i++) {
				if (IsACNThere (poss [i])) {
					// A found cube is set aside only when except is itself a normal cube at
					// exactly this position; every other cube found counts as a hit.
					if(FonctionsUtiles.getCN(except.getId())){
						if (poss [i].getX () == except.getPosInt().getX () &&
							poss [i].getY () == except.getPosInt().getY () &&
							poss [i].getZ () == except.getPosInt().getZ ()) {
							heurteCN [i] = false;
						} else {
							nbCN++;
							heurteCN [i] = true;
						}
					}
					else{
						nbCN++;
						heurteCN [i] = true;
					}
				} else {
					heurteCN [i] = false;
				}
			}


			MyVectInt[] posCNHeurtes;

			// The hit positions are packed into a dense array in sweep order so they can be copied
			// straight into the result.
			if (nbCN > 0) {
				posCNHeurtes = new MyVectInt[nbCN];
				int t = 0;

				for (int i = 0; i < poss.Length; i++) {
					if (heurteCN [i]) {
						posCNHeurtes [t] = poss [i];
						t++;
					}
				}
			} else {
				// A one-slot placeholder. Its content is never read, because nbCN stays 0 and the
				// copy below is skipped.
				posCNHeurtes = new MyVectInt[1];
			}

			// This first pass only sizes the array: it adds up the overlap counts of every
			// non-cube inventory object.
			int nbPosObj = 0;
			for (int i = 0; i < nObjInv; i++) {
				if (!FonctionsUtiles.getCN (idObjetsInv [i])) {
					MyVectInt tailleObject = FonctionsUtiles.getTaille (idObjetsInv[i]);
					nbPosObj = nbPosObj + (tailleEntiere.getX() + tailleObject.getX()-1) * (tailleEntiere.getY() + tailleObject.getY()-1) * (tailleEntiere.getZ() + tailleObject.getZ()-1);
				}
			}

			IdPosStruct[] idposs = new IdPosStruct[nbPosObj];
			int cumulTailles = 0;
			int j2 = 0;
			// The second pass fills each object's block of idposs starting at cumulTailles, in the
			// same Y, X, Z order as poss.
			for (int i = 0; i < nObjInv; i++) {
				if (!FonctionsUtiles.getCN (idObjetsInv [i])) {
					MyVectInt tailleObject = FonctionsUtiles.getTaille (idObjetsInv[i]);
					for (int i2 = 0; i2 < tailleEntiere.getY () + tailleObject.getY () - 1; i2++) {
						for (int j = 0; j < tailleEntiere.getX () + tailleObject.getX () - 1; j++) {
							for (int k = 0; k < tailleEntiere.getZ () + tailleObject.getZ () - 1; k++) {
								j2 = i2*(tailleEntiere.getX () + tailleObject.getX () - 1)*(tailleEntiere.getZ () + tailleObject.getZ() - 1) + j*(tailleEntiere.getZ () + tailleObject.getZ() - 1) + k;
								idposs [cumulTailles + j2] = new IdPosStruct (getPos (getPosMicroCube (idposentiere.getPosInt (), idposentiere.getId (), new MyVectInt (j, i2, k)), idObjetsInv [i]), idObjetsInv [i]);
							}
						}
					}
					// j2 ends on the last index of the block, so j2 + 1 is the block's size; for
					// spans 2, 1, 2 it ends at 3, and the next block starts 4 slots later.
					cumulTailles = cumulTailles + j2+1;
				}
			}

			bool[] heurteObj = new bool[idposs.Length];
		int nbObj = 0;
			for (int i = 0; i < idposs.Length; i++) {
				if (IsThere (idposs [i])) {
					// An object hit is left out only when its id and all three coordinates equal
					// those of except.
					if(idposs[i].getId () == except.getId() &&
						idposs [i].getPosInt().getX () == except.getPosInt().getX () &&
						idposs [i].getPosInt().getY () == except.getPosInt().getY () &&
						idposs [i].getPosInt().getZ () == except.getPosInt().getZ ()){
						heurteObj [i] = false;
					} else {
						heurteObj [i] = true;
						nbObj++;
					}
				} else {
					heurteObj [i] = false;
				}
			}

			IdPosStruct[] objHeurtes;
			if (nbObj > 0) {
				objHeurtes = new IdPosStruct[nbObj];
				int k = 0;
				for (int i = 0; i < idposs.Length; i++) {
					if (heurteObj [i]) {
						objHeurtes [k] = idposs[i];
						k++;
					}
				}
			} else {
				objHeurtes = new IdPosStruct[1];
			}

			// Cube hits fill the front of tot, and object hits follow from index nbCN.
			int nbr = nbCN + nbObj;

			if (nbr > 0) {
				IdPosStruct[] tot = new IdPosStruct[nbr];
				if (nbCN > 0) {
					for (int i = 0; i < nbCN; i++) {
						tot [i] = new IdPosStruct (posCNHeurtes [i], "cn");
					}
				}
				if (nbObj > 0) {
					for (int i = 0; i < nbObj; i++) {
						tot [nbCN + i] = objHeurtes [i];
					}
				}
				return tot;
			} else {
				return FonctionsUtiles.TABNULL ();
			}
		}

		/// <summary>
		/// Thin forwards to the ByTab lookups, which answer from the in-memory containers without
		/// reading map.txt.
		/// </summary>
		public static bool IsACNThere(MyVectInt pos){
			return IsACNThereByTab (pos);
		}

		public static bool IsACNThereByTab(MyVectInt pos){
			return tabCNsPerfPos.contient (pos);
		}

		public static bool IsCNThere(IdPosStruct ip){
			return IsCNThereByTab(ip);
		}

		public static bool IsCNThereByTab(IdPosStruct ip){
			return tabCNsPerf.contient (ip);
		}

		public static bool IsThere(IdPosStruct ip){
			return IsThereByTab (ip);
		}

		/// <summary>
		/// Dispatch on id: cn means any normal cube at the position, whatever its id. An id flagged
		/// as a normal cube in the inventory must match both id and position in tabCNsPerf. Any
		/// other id is looked up among objects.
		/// </summary>
		public static bool IsThereByTab(IdPosStruct ip){
			if (ip.getId () == "cn") {
				return IsACNThereByTab (ip.getPosInt ());
			} else if(estCubeNormal(ip.getId())){
				return IsCNThereByTab (ip);
			}
				else {
				return tabObjPerf.contient (ip);
			}
		}

		/// <summary>
		/// Reads the next entry of the current section and returns it without its ';'. A first
		/// character of '\r' or 'F' marks the end of the section. The method then consumes four or
		/// five more characters and returns the string null, so pst advances 5 in total after '\r'
		/// and 6 after 'F'. Callers rely on these totals when they step back with pst.valeur -= 6.
		/// </summary>
		private static string nextCNDet(StreamReader sr){
			char c = FonctionsUtiles.MyRead (sr, pst);
			if (c == '\r') {
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				return "null";
			} else if(c == 'F'){
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				return "null";
			}
			else{
				string ch = string.Empty;
				while (c != ';') {
					ch += c;
					c = FonctionsUtiles.MyRead (sr, pst);
				}
				return ch;
			}
		}

		/// <summary>
		/// Same reading rules and return values as nextCNDet, used for the Objets section.
		/// </summary>
		private static string nextAnorDet(StreamReader sr){
			char c = FonctionsUtiles.MyRead (sr, pst);
			if (c == '\r') {
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				return "null";
			} else if(c == 'F'){
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				FonctionsUtiles.MyRead (sr, pst);
				return "null";
			} else {
				string ch = string.Empty;
				while (c != ';') {
					ch += c;
					c = FonctionsUtiles.MyRead (sr, pst);
				}
				return ch;
			}
		}

		/// <summary>
		/// Inserts a normal cube into the Cubes normaux section of map.txt at its sorted place. It
		/// then returns the neighbours at distance 8 that the new cube leaves fully enclosed. An
		/// explicit entry stores its offset from the previous explicit entry, and s stands for the
		/// previous cube's id and attributes at Z + 8. To decode both forms the scan keeps
		/// precedent, the last cube read, and deltaSupPos, the last explicit entry's absolute
		/// position.
		/// </summary>
		private static IdPosString[] AjouterCN(IdPosString cn){
			// Scans start from the top of the file because pst has to match the position of the
			// fresh reader.
			pst.valeur = 0;

			// Absolute form of the entry. It is kept only when the section turns out to be empty
			// and is replaced by a relative or s form otherwise.
			string cnString = cn.getId () + "-[" + cn.getPosInt().getX ().ToString () + "," + cn.getPosInt().getY ().ToString () + "," + cn.getPosInt().getZ ().ToString () + "]" + cn.getAttrib () + ";";

			StreamReader readFile = new StreamReader (pathMap);
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			// The line right after the header is skipped; entries are read from the following line
			// on.
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);

			MyVectInt posAjout = cn.getPosInt();

			bool doing = true;
			while (doing) {
				if (line != "null") {
					MyVectInt posDuCN;
					string id;
					string atrbts;
					// An s entry carries no text of its own: it copies id and attributes from
					// precedent and adds 8 to Z.
					if (line == "s") {
						posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
						id = precedent.getId ();
						atrbts = precedent.getAttrib ();
					} else {
						DetailsCube dtls = new DetailsCube (line);
						posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
						// Explicit offsets are relative to the last explicit entry, not to
						// precedent, so a run of s entries does not move the base.
						posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
						posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
						posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
						atrbts = dtls.obtenirAttribWIndest ();
						id = string.Empty;
						// The id is the first carMaxId characters of the entry.
						for (int i = 0; i < carMaxId; i++) {
							id = id + line [i];
						}
					}

					// The first entry that sorts after the new cube marks the insertion point. The
					// three ifs test greater Y, then equal Y and greater X, then equal Y and X and
					// greater Z. They exclude each other, so at most one of them rewrites the file
					// for a given entry.
					if(posDuCN.getY() > posAjout.getY()){
						// Steps back over the entry and its ';' so that pst points at the entry's
						// first character, where the new text goes.
						pst.valeur = pst.valeur - line.Length - 1;

						MyVectInt modif = new MyVectInt (posAjout.getX () - precedent.getPosInt().getX (), posAjout.getY () - precedent.getPosInt().getY (), posAjout.getZ () - precedent.getPosInt().getZ ());
						// When the new cube sits right after precedent at Z + 8 with the same id
						// and attributes, it is written as s. Otherwise it is written as an offset
						// from the last explicit entry; with deltaSupPos (3,3,3) and a new cube at
						// (11,3,3), the entry reads id-[8,0,0] followed by the attributes and ';'.
						if (modif.getX () == 0 && modif.getY () == 0 && modif.getZ () == 8 && cn.getId () == precedent.getId () && cn.getAttrib () == precedent.getAttrib ()) {
							cnString = "s;";
						} else {
							modif = new MyVectInt (posAjout.getX () - deltaSupPos.getX (), posAjout.getY () - deltaSupPos.getY (), posAjout.getZ () - deltaSupPos.getZ ());
							cnString = cn.getId () + "-[" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + "]" + cn.getAttrib () + ";";
						}
						// The following entry must be rebased on the new one, giving its absolute
						// position minus the new cube's. The old text is kept only when the new
						// entry is s, which leaves the base unchanged. Otherwise the follower is
						// written explicitly, and an s follower becomes explicit because its
						// predecessor changed.
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - deltaSupPos.getX () - modif.getX (), posDuCN.getY () - deltaSupPos.getY () - modif.getY (), posDuCN.getZ () - deltaSupPos.getZ () - modif.getZ ());
						string strSuivant = line + ";";
						if (cnString != "s;") {
							strSuivant =  id + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						}
						readFile.Close ();
						readFile.Dispose ();
						// Replaces the following entry and its ';' with the new entry followed by
						// the rebased one.
						ReplaceThenWrite (line.Length + 1, strSuivant, cnString);
						doing = false;
					}

					if (posDuCN.getY () == posAjout.getY () && posDuCN.getX () > posAjout.getX ()) {
						pst.valeur = pst.valeur - line.Length - 1;

						MyVectInt modif = new MyVectInt (posAjout.getX () - precedent.getPosInt().getX (), posAjout.getY () - precedent.getPosInt().getY (), posAjout.getZ () - precedent.getPosInt().getZ ());
						if (modif.getX () == 0 && modif.getY () == 0 && modif.getZ () == 8 && cn.getId () == precedent.getId () && cn.getAttrib () == precedent.getAttrib ()) {
							cnString = "s;";
						} else {
							modif = new MyVectInt (posAjout.getX () - deltaSupPos.getX (), posAjout.getY () - deltaSupPos.getY (), posAjout.getZ () - deltaSupPos.getZ ());
							cnString = cn.getId () + "-[" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + "]" + cn.getAttrib () + ";";
						}
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - deltaSupPos.getX () - modif.getX (), posDuCN.getY () - deltaSupPos.getY () - modif.getY (), posDuCN.getZ () - deltaSupPos.getZ () - modif.getZ ());
						string strSuivant = line + ";";
						if (cnString != "s;") {
							strSuivant =  id + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						}
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, cnString);
						doing = false;
					}

					if (posDuCN.getY () == posAjout.getY () && posDuCN.getX () == posAjout.getX () && posDuCN.getZ () > posAjout.getZ ()) {
						pst.valeur = pst.valeur - line.Length - 1;

						MyVectInt modif = new MyVectInt (posAjout.getX () - precedent.getPosInt().getX (), posAjout.getY () - precedent.getPosInt().getY (), posAjout.getZ () - precedent.getPosInt().getZ ());
						if (modif.getX () == 0 && modif.getY () == 0 && modif.getZ () == 8 && cn.getId () == precedent.getId () && cn.getAttrib () == precedent.getAttrib ()) {
							cnString = "s;";
						} else {
							modif = new MyVectInt (posAjout.getX () - deltaSupPos.getX (), posAjout.getY () - deltaSupPos.getY (), posAjout.getZ () - deltaSupPos.getZ ());
							cnString = cn.getId () + "-[" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + "]" + cn.getAttrib () + ";";
						}
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - deltaSupPos.getX () - modif.getX (), posDuCN.getY () - deltaSupPos.getY () - modif.getY (), posDuCN.getZ () - deltaSupPos.getZ () - modif.getZ ());
						string strSuivant = line + ";";
						if (cnString != "s;") {
							strSuivant =  id + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						}
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, cnString);
						doing = false;
					}
						
					// precedent always tracks the last cube read, while deltaSupPos moves only on
					// explicit entries.
					if (doing) {
						precedent.setPosInt (posDuCN);
						precedent.setId(id);
						precedent.setAttrib(atrbts);
						if (line != "s") {
							deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
						}

						line = nextCNDet (readFile);
					}
				} else {
					readFile.Close ();
					readFile.Dispose ();

					readFile = new StreamReader (pathMap);
					// nextCNDet consumed 6 characters after an 'F' or 5 after a '\r'. Stepping
					// back 6 lands on the 'F' in the first case, and on the '\n' before the blank
					// entries line in the second. The character read next tells the two apart.
					pst.valeur -= 6;
					readFile.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
					// DiscardBufferedData drops text the reader had already buffered, so the next
					// read really starts at the new stream position.
					readFile.DiscardBufferedData ();
					doing = false;
					if (FonctionsUtiles.MyRead (readFile, pst) == '\n') {
						readFile.Close ();
						readFile.Dispose ();
						// Empty section: the entry goes after that '\n' with an F end marker and
						// keeps its absolute form, as deltaSupPos is still zero.
						MyWriteMap (cnString + "F");
					} else {
						if (cn.getPosInt().getX () - precedent.getPosInt().getX () == 0 &&
							cn.getPosInt().getY () - precedent.getPosInt().getY () == 0 &&
							cn.getPosInt().getZ () - precedent.getPosInt().getZ () == 8 &&
							cn.getId () == precedent.getId () &&
							cn.getAttrib () == precedent.getAttrib ()) {
							cnString = "s;";
						} else {
							MyVectInt modif = new MyVectInt (posAjout.getX () - deltaSupPos.getX (), posAjout.getY () - deltaSupPos.getY (), posAjout.getZ () - deltaSupPos.getZ ());
							cnString = cn.getId () + "-[" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + "]" + cn.getAttrib () + ";";
						}
						readFile.Close ();
						readFile.Dispose ();
						// MyRead moved pst past the 'F'; stepping back one puts the new entry just
						// before it.
						pst.valeur--;
						MyWriteMap (cnString);
					}
				}
				if (!doing) {
					readFile.Close ();
					readFile.Dispose ();
				}
			}

			// Checks the six axis neighbours at distance 8 by scanning the file, and keeps those
			// that exist and that CNestCache finds closed on all six sides.
			bool[] caches = new bool[6];
			IdPosString[] positions = new IdPosString[6];
			positions [0] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX (), cn.getPosInt().getY () + 8, cn.getPosInt().getZ ()));
			positions [1] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX (), cn.getPosInt().getY () - 8, cn.getPosInt().getZ ()));
			positions [2] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX () - 8, cn.getPosInt().getY (), cn.getPosInt().getZ ()));
			positions [3] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX () + 8, cn.getPosInt().getY (), cn.getPosInt().getZ ()));
			positions [4] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX (), cn.getPosInt().getY (), cn.getPosInt().getZ () + 8));
			positions [5] = IsCNTherePartCN (new MyVectInt (cn.getPosInt().getX (), cn.getPosInt().getY (), cn.getPosInt().getZ () - 8));

			int nbCaches = 0;
			for (int i = 0; i < 6; i++) {
				// estNull filters out the positions where IsCNTherePartCN found no cube.
				if(!FonctionsUtiles.estNull(positions [i]) && CNestCache(positions [i].getPosInt())){
					nbCaches++;
					caches [i] = true;
				} else {
					caches [i] = false;
				}
			}

			if (nbCaches > 0) {
				IdPosString[] returnVal = new IdPosString[nbCaches];
				int j = 0;
				for (int i = 0; i < 6; i++) {
					if (caches [i]) {
						returnVal [j] = positions [i];
						j++;
					}
				}
				return returnVal;
			} else {
				return FonctionsUtiles.TABSTRINGNULL ();
			}

		}

		/// <summary>
		/// Inserts texte at offset pst.valeur. It reads the remainder of the file from there, then
		/// writes texte followed by that remainder over it. The file only grows, so nothing needs
		/// truncating, and pst ends just past the inserted text.
		/// </summary>
		private static void MyWriteMap(string texte){
			StreamReader readFile = new StreamReader (pathMap);
			readFile.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
			readFile.DiscardBufferedData ();
			string s = readFile.ReadToEnd ();
			readFile.Close ();
			readFile.Dispose ();

			FileStream file = new FileStream(pathMap, FileMode.Open);
			StreamWriter stringWriter = new StreamWriter(file);
			stringWriter.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
			stringWriter.Write (texte + s);
			stringWriter.Flush();
			stringWriter.Close ();
			stringWriter.Dispose ();
			file.Close ();
			file.Dispose ();
			pst.valeur = pst.valeur + texte.Length;
		}

		/// <summary>
		/// At offset pst.valeur, removes longueurARemplacer characters and writes texteAEcrire
		/// followed by textePourRemplacer in their place. The file is shortened by the removed
		/// length before writing, so no stale tail remains when the new text is shorter. For
		/// example, a file of 100 characters with pst at 40, 5 removed and 3 written is cut to 95,
		/// then 58 characters are written from 40, ending at 98. pst then points at the start of
		/// textePourRemplacer.
		/// </summary>
		private static void ReplaceThenWrite(int longueurARemplacer, string textePourRemplacer, string texteAEcrire){

			StreamReader readFile = new StreamReader (pathMap);
			readFile.BaseStream.Position = pst.valeur;
			readFile.DiscardBufferedData ();
			string s = readFile.ReadToEnd ();
			readFile.Close ();
			readFile.Dispose ();

			FileStream file = new FileStream(pathMap, FileMode.Open);
			StreamWriter stringWriter = new StreamWriter(file);
			long pstIni = pst.valeur;
			stringWriter.BaseStream.SetLength (stringWriter.BaseStream.Length - longueurARemplacer);
			s = s.Substring (longueurARemplacer);
			s = texteAEcrire + textePourRemplacer + s;
			stringWriter.BaseStream.Seek (pstIni, SeekOrigin.Begin);
			stringWriter.Write (s);
			stringWriter.Flush();
			stringWriter.Close ();
			stringWriter.Dispose ();
			file.Close ();
			file.Dispose ();
			pst.valeur =  pst.valeur + texteAEcrire.Length;
		}

		/// <summary>
		/// Looks up a normal cube by decoding the Cubes normaux section from the top, and returns
		/// its id, absolute position and attributes. Because entries are sorted, the scan returns
		/// POSSTRINGNULL as soon as an entry sorts after pos; reaching the end of the section gives
		/// the same result. pst is reset to 0 and left wherever the scan stopped.
		/// </summary>
		private static IdPosString IsCNTherePartCN(MyVectInt pos){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			while (line != "null") {
				MyVectInt posDuCN;
				string id;
				string atrbts;
				if (line == "s") {
					posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
					id = precedent.getId ();
					atrbts = precedent.getAttrib ();
				} else {
					DetailsCube dtls = new DetailsCube (line);
					posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
					posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
					posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
					posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
					atrbts = dtls.obtenirAttribWIndest ();
					id = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						id = id + line [i];
					}
				}

				if (posDuCN.getY () > pos.getY ()) {
					readFile.Close ();
					readFile.Dispose ();
					return FonctionsUtiles.POSSTRINGNULL ();
				}

				if (posDuCN.getY () == pos.getY () && posDuCN.getX () > pos.getX ()) {
					readFile.Close ();
					readFile.Dispose ();
					return FonctionsUtiles.POSSTRINGNULL ();
				}


				if (posDuCN.getY () == pos.getY () && posDuCN.getX () == pos.getX () && posDuCN.getZ () > pos.getZ ()) {
					readFile.Close ();
					readFile.Dispose ();
					return FonctionsUtiles.POSSTRINGNULL ();
				}

				if (posDuCN.getY () == pos.getY () && posDuCN.getX () == pos.getX () && posDuCN.getZ () == pos.getZ ()) {
					readFile.Close ();
					readFile.Dispose ();
					return new IdPosString (id, posDuCN, atrbts);
				}

				precedent.setPosInt (posDuCN);
				precedent.setId(id);
				precedent.setAttrib(atrbts);
				if (line != "s") {
					deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
				}
				line = nextCNDet (readFile);
			}
			readFile.Close ();
			readFile.Dispose ();
			return FonctionsUtiles.POSSTRINGNULL ();
		}

		/// <summary>
		/// True when all six neighbours at distance 8 are blocked. A side is blocked when it falls
		/// outside 0 to mapSize on that axis, or when the cube container holds a normal cube there.
		/// For pos (3,3,3) the -X, -Y and -Z sides are already outside, so only the three + sides
		/// need cubes.
		/// </summary>
		private static bool CNestCache(MyVectInt pos){
			bool bY1 = false;
			bool bY2 = false;
			bool bZ1 = false;
			bool bZ2 = false;
			bool bX1 = false;
			bool bX2 = false;

			if (pos.getX () - 8 < 0) {
				bX1 = true;
			}
			if (pos.getX () + 8 > mapSize.getX ()) {
				bX2 = true;
			}
			if (pos.getY () - 8 < 0) {
				bY1 = true;
			}
			if (pos.getY () + 8 > mapSize.getY ()) {
				bY2 = true;
			}
			if (pos.getZ () - 8 < 0) {
				bZ1 = true;
			}
			if (pos.getZ () + 8 > mapSize.getZ ()) {
				bZ2 = true;
			}

			// Bounds are checked first, so the container is only queried for positions inside the
			// map.
			if (!bX1 && IsACNThere (new MyVectInt (pos.getX () - 8, pos.getY (), pos.getZ ()))) {
				bX1 = true;
			}
			if (!bX2 && IsACNThere (new MyVectInt (pos.getX () + 8, pos.getY (), pos.getZ ()))) {
				bX2 = true;
			}
			if (!bY1 && IsACNThere (new MyVectInt (pos.getX (), pos.getY () - 8, pos.getZ ()))) {
				bY1 = true;
			}
			if (!bY2 && IsACNThere (new MyVectInt (pos.getX (), pos.getY () + 8, pos.getZ ()))) {
				bY2 = true;
			}
			if (!bZ1 && IsACNThere (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () - 8))) {
				bZ1 = true;
			}
			if (!bZ2 && IsACNThere (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () + 8))) {
				bZ2 = true;
			}

			if (bY1 && bY2 && bZ1 && bZ2 && bX1 && bX2) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Marks the cube at posCN as hidden by appending -i to its attributes in map.txt. An s
		/// entry cannot carry its own marker, so it is rewritten as an explicit entry. A following
		/// s entry is also made explicit with the unmarked attributes, so that it does not copy the
		/// marker. Changing an entry's form moves the base of the next explicit entry, which is
		/// then rebased as well.
		/// </summary>
		private static void setInvisibleCN(MyVectInt posCN){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			bool doing = true;
			while (doing) {
				MyVectInt posDuCN;
				string id;
				string atrbts;
				if (line == "s") {
					posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
					id = precedent.getId ();
					atrbts = precedent.getAttrib ();
				} else {
					DetailsCube dtls = new DetailsCube (line);
					posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
					posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
					posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
					posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
					atrbts = dtls.obtenirAttribWIndest ();
					id = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						id = id + line [i];
					}
				}

				if (posDuCN.getY () == posCN.getY () && posDuCN.getX () == posCN.getX () && posDuCN.getZ () == posCN.getZ ()) {
					doing = false;
					if (line == "s") {
						// Offset of this s cube from the last explicit entry, used to write it
						// explicitly.
						MyVectInt posRel = new MyVectInt (posDuCN.getX () - deltaSupPos.getX (), posDuCN.getY () - deltaSupPos.getY (), posDuCN.getZ () - deltaSupPos.getZ ());
						string strRpl = id + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + atrbts + "-i;";

						long pstRelRed = pst.valeur;
						string s = nextCNDet (readFile);
						if (s != "null") {
							if (s != "s") {
								DetailsCube dtls2 = new DetailsCube (s);
								// The next explicit entry was relative to the old base and is now
								// relative to this cube, so this cube's offset is subtracted.
								MyVectInt posRel2 = new MyVectInt (dtls2.getX () - posRel.getX (), dtls2.getY () - posRel.getY (), dtls2.getZ () - posRel.getZ ());
								string id2 = string.Empty;
								for (int i = 0; i < carMaxId; i++) {
									id2 = id2 + s [i];
								}
								string atrbts2 = dtls2.obtenirAttribWIndest ();
								string strRpl2 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";
								pst.valeur = pst.valeur - s.Length - line.Length - 2;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
							} else {
								// The s that follows becomes explicit at [0,0,8] from this cube,
								// with the original attributes and no marker.
								MyVectInt sDeRef = new MyVectInt (0, 0, 8);
								string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atrbts + ";";
								long pstRed = pst.valeur;
								string s2 = nextCNDet (readFile);

								bool doing2 = true;
								// Skips the rest of the s run to reach the next explicit entry.
								// Its base moves from the old explicit entry to the converted
								// follower, which lies posRel + (0,0,8) further on, so both are
								// subtracted. Reaching the section end stops the search with
								// nothing to rebase.
								while (doing2) {
									if (s2 != "null") {
										if (s2 != "s") {
											DetailsCube dtls2 = new DetailsCube (s2);
											MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX() - posRel.getX (), dtls2.getY () - sDeRef.getY() - posRel.getY (), dtls2.getZ () - sDeRef.getZ()-posRel.getZ ());
											string atrbts2 = dtls2.obtenirAttribWIndest ();
											string id2 = string.Empty;
											for (int i = 0; i < carMaxId; i++) {
												id2 = id2 + s2 [i];
											}
											string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

											pst.valeur = pst.valeur - s2.Length - 1;
											readFile.Close ();
											readFile.Dispose ();
											// The farther entry is rewritten first:
											// ReplaceThenWrite changes lengths only from its own
											// offset onwards, so the earlier offset saved in
											// pstRed stays valid for the second rewrite.
											ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
											doing2 = false;
										} else {
											s2 = nextCNDet (readFile);
										}
									} else {
										doing2 = false;
									}
								}
								// Returns to the point after the follower, then steps back over
								// the follower, the matched entry and their two ';' to reach the
								// matched entry's start.
								pst.valeur = pstRed;
								pst.valeur = pst.valeur - s.Length - line.Length - 2;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
							}
						} else {
							// No following entry, so only the s entry itself is replaced.
							pst.valeur = pstRelRed;
							pst.valeur = pst.valeur - line.Length - 1;
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 1, strRpl, string.Empty);
						}
					} else {
						long pstRedRed = pst.valeur;
						string s = nextCNDet (readFile);
						if (s == "null") {
							// For an explicit entry followed by nothing or by another explicit
							// entry, -i goes just before the entry's ';', one character before
							// pstRedRed. The base does not change, so no other entry moves.
							pst.valeur = pstRedRed - 1;
							readFile.Close ();
							readFile.Dispose ();
							MyWriteMap ("-i");
						} else if (s != "s") {
							pst.valeur = pstRedRed - 1;
							readFile.Close ();
							readFile.Dispose ();
							MyWriteMap ("-i");
						} else {
							MyVectInt sDeRef = new MyVectInt (0, 0, 8);
							string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atrbts + ";";
							long pstRed = pst.valeur;
							string s2 = nextCNDet (readFile);

							bool doing2 = true;
							while (doing2) {
								if (s2 != "null") {
									if (s2 != "s") {
										DetailsCube dtls2 = new DetailsCube (s2);
										// Here the old base was this explicit cube itself, so only
										// the follower's (0,0,8) is subtracted.
										MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX(), dtls2.getY () - sDeRef.getY(), dtls2.getZ () - sDeRef.getZ());
										string atrbts2 = dtls2.obtenirAttribWIndest ();
										string id2 = string.Empty;
										for (int i = 0; i < carMaxId; i++) {
											id2 = id2 + s2 [i];
										}
										string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

										pst.valeur = pst.valeur - s2.Length - 1;
										readFile.Close ();
										readFile.Dispose ();
										ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
										doing2 = false;
									} else {
										s2 = nextCNDet (readFile);
									}
								} else {
									doing2 = false;
								}
							}
							pst.valeur = pstRed;
							pst.valeur = pst.valeur - s.Length - line.Length - 2;
							readFile.Close ();
							readFile.Dispose ();
							// The matched entry is rewritten with -i, and the s after it is
							// rewritten as an explicit entry.
							ReplaceThenWrite (line.Length + s.Length + 2, line + "-i;"+strRpl2, string.Empty);
						}
					}
				}

				if (doing) {
					precedent.setPosInt (posDuCN);
					precedent.setId(id);
					precedent.setAttrib(atrbts);
					if (line != "s") {
						deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
					}
					line = nextCNDet (readFile);
				}
			}
			readFile.Close ();
			readFile.Dispose ();
		}

		/// <summary>
		/// Reverse of setInvisibleCN: it drops the last two characters, the -i marker, from the
		/// cube's attributes. It handles s entries, followers and rebasing the same way.
		/// </summary>
		private static void setVisibleCN(MyVectInt posCN){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			bool doing = true;
			while (doing) {
				MyVectInt posDuCN;
				string id;
				string atrbts;
				if (line == "s") {
					posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
					id = precedent.getId ();
					atrbts = precedent.getAttrib ();
				} else {
					DetailsCube dtls = new DetailsCube (line);
					posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
					posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
					posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
					posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
					atrbts = dtls.obtenirAttribWIndest ();
					id = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						id = id + line [i];
					}
				}

				if (posDuCN.getY () == posCN.getY () && posDuCN.getX () == posCN.getX () && posDuCN.getZ () == posCN.getZ ()) {
					doing = false;
					if (line == "s") {
						MyVectInt posRel = new MyVectInt (posDuCN.getX () - deltaSupPos.getX (), posDuCN.getY () - deltaSupPos.getY (), posDuCN.getZ () - deltaSupPos.getZ ());
						// EnleverFin is applied twice to take the two characters of the marker off
						// the copied attributes.
						string strRpl = id + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + FonctionsUtiles.EnleverFin(FonctionsUtiles.EnleverFin(atrbts)) + ";";

						long pstRelRed = pst.valeur;
						string s = nextCNDet (readFile);
						if (s != "null") {
							if (s != "s") {
								DetailsCube dtls2 = new DetailsCube (s);
								MyVectInt posRel2 = new MyVectInt (dtls2.getX () - posRel.getX (), dtls2.getY () - posRel.getY (), dtls2.getZ () - posRel.getZ ());
								string id2 = string.Empty;
								for (int i = 0; i < carMaxId; i++) {
									id2 = id2 + s [i];
								}
								string atrbts2 = dtls2.obtenirAttribWIndest ();
								string strRpl2 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";
								pst.valeur = pst.valeur - s.Length - line.Length - 2;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
							} else {
								MyVectInt sDeRef = new MyVectInt (0, 0, 8);
								string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atrbts + ";";
								long pstRed = pst.valeur;
								string s2 = nextCNDet (readFile);

								bool doing2 = true;
								while (doing2) {
									if (s2 != "null") {
										if (s2 != "s") {
											DetailsCube dtls2 = new DetailsCube (s2);
											MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX() - posRel.getX (), dtls2.getY () - sDeRef.getY() - posRel.getY (), dtls2.getZ () - sDeRef.getZ()-posRel.getZ ());
											string atrbts2 = dtls2.obtenirAttribWIndest ();
											string id2 = string.Empty;
											for (int i = 0; i < carMaxId; i++) {
												id2 = id2 + s2 [i];
											}
											string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

											pst.valeur = pst.valeur - s2.Length - 1;
											readFile.Close ();
											readFile.Dispose ();
											ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
											doing2 = false;
										} else {
											s2 = nextCNDet (readFile);
										}
									} else {
										doing2 = false;
									}
								}
								pst.valeur = pstRed;
								pst.valeur = pst.valeur - s.Length - line.Length - 2;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
							}
						} else {
							pst.valeur = pstRelRed;
							pst.valeur = pst.valeur - line.Length - 1;
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 1, strRpl, string.Empty);
						}
					} else {
						long pstRedRed = pst.valeur;
						string s = nextCNDet (readFile);
						if (s == "null") {
							// pst moves to the entry's start. The replaced length, line.Length +
							// 3, counts the shortened entry plus the two characters the EnleverFin
							// calls removed and the ';'.
							pst.valeur = pstRedRed - line.Length - 1;
							line = FonctionsUtiles.EnleverFin (line);
							line = FonctionsUtiles.EnleverFin (line);
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 3, line+";", string.Empty);
						} else if (s != "s") {
							pst.valeur = pstRedRed - line.Length - 1;
							line = FonctionsUtiles.EnleverFin (line);
							line = FonctionsUtiles.EnleverFin (line);
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 3, line+";", string.Empty);
						} else {
							MyVectInt sDeRef = new MyVectInt (0, 0, 8);
							string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atrbts + ";";
							long pstRed = pst.valeur;
							string s2 = nextCNDet (readFile);

							bool doing2 = true;
							while (doing2) {
								if (s2 != "null") {
									if (s2 != "s") {
										DetailsCube dtls2 = new DetailsCube (s2);
										MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX(), dtls2.getY () - sDeRef.getY(), dtls2.getZ () - sDeRef.getZ());
										string atrbts2 = dtls2.obtenirAttribWIndest ();
										string id2 = string.Empty;
										for (int i = 0; i < carMaxId; i++) {
											id2 = id2 + s2 [i];
										}
										string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

										pst.valeur = pst.valeur - s2.Length - 1;
										readFile.Close ();
										readFile.Dispose ();
										ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
										doing2 = false;
									} else {
										s2 = nextCNDet (readFile);
									}
								} else {
									doing2 = false;
								}
							}
							pst.valeur = pstRed;
							pst.valeur = pst.valeur - s.Length - line.Length - 2;
							line = FonctionsUtiles.EnleverFin (line);
							line = FonctionsUtiles.EnleverFin (line);
							readFile.Close ();
							readFile.Dispose ();
							// The + 4 covers the two removed marker characters and the two ';'.
							ReplaceThenWrite (line.Length + s.Length + 4, line+";"+strRpl2, string.Empty);
						}
					}
				}

				if (doing) {
					precedent.setPosInt (posDuCN);
					precedent.setId(id);
					precedent.setAttrib(atrbts);
					if (line != "s") {
						deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
					}
					line = nextCNDet (readFile);
				}
			}
			readFile.Close ();
			readFile.Dispose ();
		}

		/// <summary>
		/// Tells whether the cube at pos is hidden, and how. It first checks the layer list on the
		/// ninth line: if pos's layer is listed, that entry alone decides, and a hidden layer comes
		/// back with ;o and the layer number after its attributes. Otherwise it scans Cubes normaux
		/// and returns a hidden single cube with ;n after its attributes. Enlever splits on that
		/// ';' to choose whether to dismantle a layer.
		/// </summary>
		private static IdPosString IsInvisible(MyVectInt pos){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line = string.Empty;
			for (int i = 0; i < 9; i++) {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			// An empty layer list skips straight to the cube scan.
			if (line != string.Empty) {
				// Cube positions lie on 8 * n + 3, so the layer index is (y - 3) / 8; y = 19 gives
				// layer 2.
				int numCouche = (pos.getY () - 3) / 8;
				int indice = 0;
				// Each layer entry reads number,id and attributes followed by ';', and the list
				// may end with F. The loop counts the ';' and parses one entry per pass.
				for (int i = 0; i < FonctionsUtiles.nombreDans (';', line); i++) {
					string entree = string.Empty;
					char c = line [indice];
					while (c != ';') {
						entree += c;
						indice++;
						c = line [indice];
					}
					// Splits into at most two fields: the layer number, then the id followed by
					// the attributes.
					string[] champs = FonctionsUtiles.couper (entree, ',', 2);
					int nb = int.Parse (champs [0]);
					if (nb == numCouche) {
						readFile.Close ();
						readFile.Dispose ();
						// A layer counts as hidden when its entry ends with -i. The returned
						// attributes lose the marker and the id prefix.
						if (""+champs [1] [champs [1].Length-2] + champs [1] [champs [1].Length-1] == "-i") {
							string atrbtsCouche = FonctionsUtiles.EnleverFin (FonctionsUtiles.EnleverFin (champs [1]));
							atrbtsCouche = atrbtsCouche.Substring (carMaxId);
							atrbtsCouche = atrbtsCouche+";o"+nb.ToString();
							string id = string.Empty;
							for (int j = 0; j < carMaxId; j++) {
								id += champs [1] [j];
							}
							return new IdPosString (id, pos, atrbtsCouche);
						} else {
							return FonctionsUtiles.POSSTRINGNULL ();
						}
					}
					// Moves past the ';' and stops at the F that ends the list.
					indice++;
					c = line [indice];
					if (c == 'F') {
						break;
					}
				}
			}
			readFile.Close ();
			readFile.Dispose ();

			pst.valeur = 0;
			readFile = new StreamReader (pathMap);
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			while (line != "null") {
				MyVectInt posDuCN;
				string id;
				string atrbts;
				if (line == "s") {
					posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
					id = precedent.getId ();
					atrbts = precedent.getAttrib ();
				} else {
					DetailsCube dtls = new DetailsCube (line);
					posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
					posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
					posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
					posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
					id = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						id = id + line [i];
					}
					atrbts = dtls.obtenirAttribWIndest ();
				}

				if (posDuCN.getY () == pos.getY () && posDuCN.getX () == pos.getX () && posDuCN.getZ () == pos.getZ ()) {
					readFile.Close ();
					readFile.Dispose ();
					// Empty attributes carry no marker; testing for them first also keeps the
					// Length - 2 index from running on an empty string.
					if (atrbts != string.Empty) {
						if (""+atrbts [atrbts.Length-2] + atrbts [atrbts.Length-1] == "-i") {
							atrbts = FonctionsUtiles.EnleverFin(FonctionsUtiles.EnleverFin (atrbts));
							readFile.Close ();
							readFile.Dispose ();
							return new IdPosString (id, posDuCN, atrbts + ";n");
						} else {
							return FonctionsUtiles.POSSTRINGNULL ();
						}
					} else {
						return FonctionsUtiles.POSSTRINGNULL ();
					}
				}

				precedent.setPosInt (posDuCN);
				precedent.setId(id);
				precedent.setAttrib(atrbts);
				if (line != "s") {
					deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
				}
				line = nextCNDet (readFile);
			}
			readFile.Close ();
			readFile.Dispose ();
			return FonctionsUtiles.POSSTRINGNULL ();
		}

		/// <summary>
		/// Turns a layer, stored as one entry in the layer list, into ordinary cube entries. It
		/// deletes the layer's entry from the list, then inserts genererCouche's expansion into
		/// Cubes normaux where the layer's first cube, (3, 8 * numCouche + 3, 3), sorts. The entry
		/// after the insertion is rebased on the layer's last explicit cube. Callers reset pst to 0
		/// afterwards.
		/// </summary>
		private static void DemantelerCouche(int numCouche){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line = string.Empty;
			for (int i = 0; i < 8; i++) {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			// refPlus is the offset where the layer list starts and refPlusUn the offset just
			// after it; refPlusUn is corrected below when the list gets shorter.
			long refPlus = pst.valeur;
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			long refPlusUn = pst.valeur;
			string idAtrbts = string.Empty;
			int indice = 0;

			for (int i = 0; i < FonctionsUtiles.nombreDans (';', line); i++) {
				string entree = string.Empty;
				char c = line [indice];
				while (c != ';') {
					entree += c;
					indice++;
					c = line [indice];
				}
				string[] champs = FonctionsUtiles.couper (entree, ',', 2);
				int nb = int.Parse (champs [0]);
				if (nb == numCouche) {
					idAtrbts = champs [1];
					// indice sits on the entry's ';', so subtracting the entry length gives the
					// offset of its first character.
					pst.valeur = refPlus + (indice - entree.Length);
					int longTot = entree.Length + 1;
					// When the entry and its ';' leave only one more character on the line, that
					// character is removed too.
					if (line.Length == entree.Length + 2) {
						longTot = entree.Length + 2;
					}
					// The deletion moves everything after the list left by longTot characters.
					refPlusUn = refPlusUn - longTot;
					readFile.Close ();
					readFile.Dispose ();
					ReplaceThenWrite (longTot, string.Empty, string.Empty);
					break;
				}
				indice++;
				c = line [indice];
				if (c == 'F') {
					break;
				}
			}

			readFile.Close ();
			readFile.Dispose ();
			readFile = new StreamReader (pathMap);
			pst.valeur = refPlusUn;
			readFile.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
			readFile.DiscardBufferedData ();
			//Pointeur au débu des maps

			string idCouche = string.Empty;
			for (int i = 0; i < carMaxId; i++) {
				idCouche = idCouche + idAtrbts [i];
			}

			string atrbtsCouche = idAtrbts.Substring (carMaxId);

			// The layer's first cube sits at the lowest grid cell of its Y.
			MyVectInt posDebCouche = new MyVectInt (3, 8*numCouche+3, 3);

			// The code expects the cube entries to begin three lines after the layer list.
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			bool doing = true;
			while (doing) {
				if (line != "null") {
					MyVectInt posDuCN;
					string idcn;
					string atrbts;
					if (line == "s") {
						posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
						idcn = precedent.getId ();
						atrbts = precedent.getAttrib ();
					} else {
						DetailsCube dtls = new DetailsCube (line);
						posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
						posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
						posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
						posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
						atrbts = dtls.obtenirAttribWIndest ();
						idcn = string.Empty;
						for (int i = 0; i < carMaxId; i++) {
							idcn = idcn + line [i];
						}
					}

					if (posDuCN.getY () > posDebCouche.getY ()) {
						pst.valeur = pst.valeur - line.Length - 1;
						MyVectInt modif = new MyVectInt (posDebCouche.getX () - deltaSupPos.getX (), posDebCouche.getY () - deltaSupPos.getY (), posDebCouche.getZ () - deltaSupPos.getZ ());
						// Last explicit cube written by genererCouche: the start of the last
						// column, at X = 8 * (mapSize.X / 8 - 1) + 3 and Z = 3. For mapSize.X = 24
						// that gives X = 19, and the following entry is rebased on it.
						MyVectInt posFinCouche = new MyVectInt (8*(mapSize.getX ()/8 - 1) + 3, posDebCouche.getY (), 3);
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - posFinCouche.getX (), posDuCN.getY () - posFinCouche.getY (), posDuCN.getZ () - posFinCouche.getZ ());
						string strSuivant = idcn + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						// The layer's first cube is written relative to the last explicit entry
						// before it.
						string strCouche = genererCouche (new IdPosString (idCouche, modif, atrbtsCouche));
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, strCouche);
						doing = false;
					}

					if (posDuCN.getY () == posDebCouche.getY () && posDuCN.getX () > posDebCouche.getX ()) {
						pst.valeur = pst.valeur - line.Length - 1;

						MyVectInt modif = new MyVectInt (posDebCouche.getX () - deltaSupPos.getX (), posDebCouche.getY () - deltaSupPos.getY (), posDebCouche.getZ () - deltaSupPos.getZ ());
						MyVectInt posFinCouche = new MyVectInt (8*(mapSize.getX ()/8 - 1) + 3, posDebCouche.getY (), 3);
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - posFinCouche.getX (), posDuCN.getY () - posFinCouche.getY (), posDuCN.getZ () - posFinCouche.getZ ());
						string strSuivant = idcn + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						string strCouche = genererCouche (new IdPosString (idCouche, modif, atrbtsCouche));
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, strCouche);
						doing = false;
					}

					if (posDuCN.getY () == posDebCouche.getY () && posDuCN.getX () == posDebCouche.getX () && posDuCN.getZ () > posDebCouche.getZ ()) {
						pst.valeur = pst.valeur - line.Length - 1;

						MyVectInt modif = new MyVectInt (posDebCouche.getX () - deltaSupPos.getX (), posDebCouche.getY () - deltaSupPos.getY (), posDebCouche.getZ () - deltaSupPos.getZ ());
						MyVectInt posFinCouche = new MyVectInt (8*(mapSize.getX ()/8 - 1) + 3, posDebCouche.getY (), 3);
						MyVectInt posSuivant = new MyVectInt (posDuCN.getX () - posFinCouche.getX (), posDuCN.getY () - posFinCouche.getY (), posDuCN.getZ () - posFinCouche.getZ ());
						string strSuivant = idcn + "-[" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + "]" + atrbts + ";";
						string strCouche = genererCouche (new IdPosString (idCouche, modif, atrbtsCouche));
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, strCouche);
						doing = false;
					}

					if (doing) {
						precedent.setPosInt (posDuCN);
						precedent.setId(idcn);
						precedent.setAttrib(atrbts);
						if (line != "s") {
							deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
						}
						line = nextCNDet (readFile);
					}
				} else {
					// Same end-of-section handling as in AjouterCN: stepping back 6 characters
					// tells an empty section by its '\n'.
					pst.valeur -= 6;
					readFile.Close ();
					readFile.Dispose ();

					readFile = new StreamReader (pathMap);
					readFile.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
					readFile.DiscardBufferedData ();
					doing = false;
					if (FonctionsUtiles.MyRead (readFile, pst) == '\n') {
						string str = genererCouche (new IdPosString (idCouche, posDebCouche, atrbtsCouche));
						str = str + "F";
						readFile.Close ();
						readFile.Dispose ();
						MyWriteMap (str);
					} else {
						pst.valeur--;
						readFile.Close ();
						readFile.Dispose ();
						string str = genererCouche (new IdPosString (idCouche, new MyVectInt(posDebCouche.getX () - deltaSupPos.getX (), posDebCouche.getY () - deltaSupPos.getY (), posDebCouche.getZ () - deltaSupPos.getZ ()), atrbtsCouche));
						MyWriteMap (str);
					}
				}
				if (!doing) {
					readFile.Close ();
					readFile.Dispose ();
				}
			}
		}





		/// <summary>
		/// Writes a full layer as cube entries: one explicit entry per X column, each followed by
		/// mapSize.Z / 8 - 1 s entries along Z. The first column uses the given position. Each
		/// later column is [8,0,0] from the previous explicit entry, which is that column's Z = 3
		/// cube. For mapSize X 24 and Z 16 the text holds 3 explicit entries, each followed by one
		/// s, for 6 cubes.
		/// </summary>
		private static string genererCouche(IdPosString IdposAtDeBase){
			string str = string.Empty;
			for (int i = 0; i < mapSize.getX ()/8; i++) {
				MyVectInt currentPos;
				if (i == 0) {
					currentPos = new MyVectInt (IdposAtDeBase.getPosInt().getX (), IdposAtDeBase.getPosInt().getY (), IdposAtDeBase.getPosInt().getZ ());
				} else {
					currentPos = new MyVectInt (8, 0, 0);
				}
				str = str + IdposAtDeBase.getId() + "-[" + currentPos.getX ().ToString () + "," + currentPos.getY ().ToString () + "," + currentPos.getZ ().ToString () + "]" + IdposAtDeBase.getAttrib() + ";";
				for (int j = 0; j < mapSize.getZ ()/8-1; j++) {
					str = str + "s;";
				}
			}
			return str;
		}


		/// <summary>
		/// Adds a piece. The lookup containers are updated first, so the enclosure tests in
		/// AjouterCN already see the new cube, then map.txt is edited. For a normal cube, each
		/// neighbour that becomes enclosed and that aEuI matches against the initially hidden
		/// layers or cubes is marked hidden in the file. Its scene object is then destroyed.
		/// </summary>
		public static void Ajouter(IdPosString ips){
			AjouterTabPerf (new IdPosStruct (ips.getPosInt(), ips.getId()));
			if (FonctionsUtiles.getCN (ips.getId ())) {
				IdPosString[] res = AjouterCN (ips);
				if (!FonctionsUtiles.estNull (res)) {
					for (int i = 0; i < res.Length; i++) {
						if (aEuI (res [i])) {
							setInvisibleCN (res [i].getPosInt());
							// Converts map units back to grid units with (p - 3) / 8 per axis:
							// (19, 11, 3) gives (2, 1, 0).
							Vector3 posCD = new Vector3 ((res [i].getPosInt().getX () - 3) / 8.0f, (res [i].getPosInt().getY () - 3) / 8.0f, (res [i].getPosInt().getZ () - 3) / 8.0f);
							GameObject.Destroy (FonctionsUtiles.FindAt (posCD));
						}
					}
				}
			} else {
				AjouterAnorm (ips);
			}
		}

		/// <summary>
		/// Removes a piece. The containers are updated first, so the neighbour checks in EnleverCN
		/// no longer see it. For each neighbour EnleverCN reports as hidden, a layer suffix (;o and
		/// a number) makes the layer be dismantled before the cube is made visible. Constructeur is
		/// then asked through CreerCN to build the cube, with the suffix stripped from its
		/// attributes.
		/// </summary>
		public static void Enlever(IdPosStruct ip){
			EnleverTabPerf (ip);
			if (FonctionsUtiles.getCN (ip.getId ())) {
				IdPosString[] resultats = EnleverCN (ip.getPosInt());
				if (!FonctionsUtiles.estNull (resultats)) {
					for (int i = 0; i < resultats.Length; i++) {
						string[] dtls = FonctionsUtiles.couper (resultats [i].getAttrib(), ';', 2);
						if (dtls[1] != "n") {
							int numCouche = int.Parse (dtls [1].Substring (1));
							DemantelerCouche (numCouche);
							pst.valeur = 0;
						}
						setVisibleCN (resultats [i].getPosInt());
						GameObject.Find ("Constructeur").SendMessage ("CreerCN", new IdPosString(resultats [i].getId (), resultats [i].getPosInt(), dtls [0]));
					}
				}
			} else {
				EnleverAnorm (ip);
			}
		}

		/// <summary>
		/// Inserts an object into the Objets section. An object entry holds an integer position, a
		/// float position, then id and attributes, and both positions are offsets from the previous
		/// entry, with no s shorthand. The new entry is written relative to the one before it, and
		/// the one after it is rebased on it. Sort order and end-of-section handling follow
		/// AjouterCN.
		/// </summary>
		private static void AjouterAnorm(IdPosString ips){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			MyVectInt IPP = ips.getPosInt();
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Objets") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			line = nextAnorDet (readFile);
			MyVectInt precedent = new MyVectInt (0, 0, 0);
			Vector3 vectPrecedent = new Vector3 (0, 0, 0);
			bool doing = true;
			while (doing) {
				if (line != "null") {
					MyVectInt posDuAnorm;
					Vector3 vectPosDuAnorm;
					DetailsObjets dtlsO = new DetailsObjets (line);
					posDuAnorm = dtlsO.getPosInt ();
					posDuAnorm.setX (posDuAnorm.getX () + precedent.getX ());
					posDuAnorm.setY (posDuAnorm.getY () + precedent.getY ());
					posDuAnorm.setZ (posDuAnorm.getZ () + precedent.getZ ());
					vectPosDuAnorm = dtlsO.getPos ();
					vectPosDuAnorm = vectPosDuAnorm + vectPrecedent;
					if (posDuAnorm.getY () > IPP.getY ()) {
						doing = false;
					}

					if (posDuAnorm.getY () == IPP.getY () && posDuAnorm.getX () > IPP.getX ()) {
						doing = false;
					}


					if (posDuAnorm.getY () == IPP.getY () && posDuAnorm.getX () == IPP.getX () && posDuAnorm.getZ () > IPP.getZ ()) {
						doing = false;
					}

					if (doing) {
						precedent.setX (posDuAnorm.getX ());
						precedent.setY (posDuAnorm.getY ());
						precedent.setZ (posDuAnorm.getZ ());
						vectPrecedent.x = vectPosDuAnorm.x;
						vectPrecedent.y = vectPosDuAnorm.y;
						vectPrecedent.z = vectPosDuAnorm.z;
						line = nextAnorDet (readFile);
					} else {
						pst.valeur = pst.valeur - line.Length - 1;
						MyVectInt modif = new MyVectInt (IPP.getX () - precedent.getX (), IPP.getY () - precedent.getY (), IPP.getZ () - precedent.getZ ());
						Vector3 vectModif = ips.getPosVect() - vectPrecedent;
						// Floats are written with the invariant culture, so the decimal separator
						// is '.' whatever the machine's locale.
						string strIni = "(" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + ")(" + vectModif.x.ToString (CultureInfo.InvariantCulture) + "," + vectModif.y.ToString (CultureInfo.InvariantCulture) + "," + vectModif.z.ToString (CultureInfo.InvariantCulture) + ")"+ips.getId ()+ips.getAttrib()+";";
						// The follower's offset shrinks by the new entry's offset: with the
						// previous entry at y 3, the new one at y 11 and the follower at y 19, the
						// follower goes from +16 to +8.
						MyVectInt posSuivant = new MyVectInt (posDuAnorm.getX () - precedent.getX () - modif.getX (), posDuAnorm.getY () - precedent.getY () - modif.getY (), posDuAnorm.getZ () - precedent.getZ () - modif.getZ ());
						Vector3 vectSuivant = vectPosDuAnorm - vectPrecedent - vectModif;
						string strSuivant = "(" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + ")(" + vectSuivant.x.ToString (CultureInfo.InvariantCulture) + "," + vectSuivant.y.ToString (CultureInfo.InvariantCulture) + "," + vectSuivant.z.ToString (CultureInfo.InvariantCulture) + ")" + dtlsO.getIdAttribRot () + ";";
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + 1, strSuivant, strIni);
					}
				} else {
					pst.valeur -= 6;
					readFile.Close ();
					readFile.Dispose ();

					readFile = new StreamReader (pathMap);
					readFile.BaseStream.Seek (pst.valeur, SeekOrigin.Begin);
					readFile.DiscardBufferedData ();
					doing = false;
					if (FonctionsUtiles.MyRead (readFile, pst) == '\n') {
						string strin = "(" + ips.getPosInt ().getX ().ToString () + "," + ips.getPosInt ().getY ().ToString () + "," + ips.getPosInt ().getZ ().ToString () + ")(" + ips.getPosVect ().x.ToString (CultureInfo.InvariantCulture) + "," + ips.getPosVect ().y.ToString (CultureInfo.InvariantCulture) + "," + ips.getPosVect ().z.ToString (CultureInfo.InvariantCulture) + ")" + ips.getId () + ips.getAttrib () + ";";
						readFile.Close ();
						readFile.Dispose ();
						MyWriteMap (strin + "F");
					} else {
						MyVectInt modif = new MyVectInt (IPP.getX () - precedent.getX (), IPP.getY () - precedent.getY (), IPP.getZ () - precedent.getZ ());
						Vector3 vectModif = ips.getPosVect() - vectPrecedent;
						string strIni = "(" + modif.getX ().ToString () + "," + modif.getY ().ToString () + "," + modif.getZ ().ToString () + ")(" + vectModif.x.ToString (CultureInfo.InvariantCulture) + "," + vectModif.y.ToString (CultureInfo.InvariantCulture) + "," + vectModif.z.ToString (CultureInfo.InvariantCulture) + ")"+ips.getId ()+ips.getAttrib()+";";
						pst.valeur--;
						readFile.Close ();
						readFile.Dispose ();
						MyWriteMap (strIni);
					}
				}
			}
			readFile.Close ();
			readFile.Dispose ();
		}

		/// <summary>
		/// Deletes the object entry with the given position and id, matching the id against the
		/// first carMaxId characters of the entry's text. The deleted entry's offset is added to
		/// the following entry's offset, so that entry keeps its absolute position. The deleted
		/// entry and its follower are replaced by the rebased follower in one write.
		/// </summary>
		private static void EnleverAnorm(IdPosStruct ip){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			MyVectInt IPP = ip.getPosInt();
			string line;
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Objets") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			// Offset of the first entry, compared below to tell whether the deleted entry was the
			// first one.
			long lineRef = pst.valeur;
			line = nextAnorDet (readFile);

			MyVectInt precedent = new MyVectInt (0, 0, 0);
			Vector3 vectPrecedent = new Vector3 (0, 0, 0);
			bool doing = true;
			while (doing) {
				MyVectInt posDuAnorm;
				Vector3 vectPosDuAnorm;
				DetailsObjets dtlsO = new DetailsObjets (line);
				posDuAnorm = dtlsO.getPosInt ();
				posDuAnorm.setX (posDuAnorm.getX () + precedent.getX ());
				posDuAnorm.setY (posDuAnorm.getY () + precedent.getY ());
				posDuAnorm.setZ (posDuAnorm.getZ () + precedent.getZ ());
				vectPosDuAnorm = dtlsO.getPos ();
				vectPosDuAnorm = vectPosDuAnorm + vectPrecedent;

				string idLigne = string.Empty;
				for (int i = 0; i < carMaxId; i++) {
					idLigne = idLigne + dtlsO.getIdAttribRot ()[i];
				}

				if (posDuAnorm.getY () == IPP.getY () && posDuAnorm.getX () == IPP.getX () && posDuAnorm.getZ () == IPP.getZ () && idLigne == ip.getId()) {
					doing = false;
					pst.valeur = pst.valeur - line.Length - 1;
					long pstRed = pst.valeur;
					string s = nextAnorDet (readFile);
					if (s != "null") {
						pst.valeur = pstRed;
						DetailsObjets dtls2 = new DetailsObjets (s);
						MyVectInt posRel = new MyVectInt (posDuAnorm.getX () - precedent.getX (), posDuAnorm.getY () - precedent.getY (), posDuAnorm.getZ () - precedent.getZ ());
						Vector3 vecPosRel = vectPosDuAnorm - vectPrecedent;
						// Adding the deleted entry's own offset makes the follower relative to the
						// entry before the deleted one.
						MyVectInt posSuivant = new MyVectInt (dtls2.getPosInt ().getX () + posRel.getX (), dtls2.getPosInt ().getY () + posRel.getY (), dtls2.getPosInt ().getZ () + posRel.getZ ());
						Vector3 vectSuivant = dtls2.getPos () + vecPosRel;
						string strSuivant = "(" + posSuivant.getX ().ToString () + "," + posSuivant.getY ().ToString () + "," + posSuivant.getZ ().ToString () + ")(" + vectSuivant.x.ToString (CultureInfo.InvariantCulture) + "," + vectSuivant.y.ToString (CultureInfo.InvariantCulture) + "," + vectSuivant.z.ToString (CultureInfo.InvariantCulture) + ")" + dtls2.getIdAttribRot () + ";";
						readFile.Close ();
						readFile.Dispose ();
						ReplaceThenWrite (line.Length + s.Length + 2, strSuivant, string.Empty);
					} else {
						pst.valeur = pstRed;
						// As the only entry, it is removed together with the character after its
						// ';', the one nextAnorDet read as the section end.
						if (lineRef == pst.valeur) {
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 2, string.Empty, string.Empty);
						} else {
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 1, string.Empty, string.Empty);
						}
					}

				}

				if (doing) {
					precedent.setX (posDuAnorm.getX ());
					precedent.setY (posDuAnorm.getY ());
					precedent.setZ (posDuAnorm.getZ ());
					vectPrecedent.x = vectPosDuAnorm.x;
					vectPrecedent.y = vectPosDuAnorm.y;
					vectPrecedent.z = vectPosDuAnorm.z;
					line = nextAnorDet (readFile);
				}
			}
			readFile.Close ();
			readFile.Dispose ();
		}

		/// <summary>
		/// Tells whether a cube was hidden in the initial map. A layer entry at the same Y decides
		/// first: the answer is true only if both id and attributes match it. Otherwise an
		/// initially hidden single cube at the same position decides in the same way, and no match
		/// at all gives false.
		/// </summary>
		private static bool aEuI(IdPosString cn){
			for (int i = 0; i < tabCouchesInv.Length; i++) {
				if (tabCouchesInv [i].getPosInt().getY () == cn.getPosInt().getY ()) {
					if (cn.getId () == tabCouchesInv [i].getId () && cn.getAttrib () == tabCouchesInv [i].getAttrib ()) {
						return true;
					} else {
						return false;
					}
				}
			}

			for (int i = 0; i < tabCNsInv.Length; i++) {
				if (tabCNsInv [i].getPosInt().getX () == cn.getPosInt().getX () &&
					tabCNsInv [i].getPosInt().getY () == cn.getPosInt().getY () &&
					tabCNsInv [i].getPosInt().getZ () == cn.getPosInt().getZ ()) {
					if (cn.getId () == tabCNsInv [i].getId () && cn.getAttrib () == tabCNsInv [i].getAttrib ()) {
						return true;
					} else {
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the initially hidden lists from two ';'-separated strings, args[0] for layers and
		/// args[1] for single cubes. The count is the number of ';' plus one, so the strings carry
		/// no trailing ';': a;b gives 2 entries. An empty string gives TABSTRINGNULL.
		/// </summary>
		private void ConfigurerInvInit(string[] args){
			string couches = args [0];
			string cubes = args [1];

			if (couches == string.Empty) {
				tabCouchesInv = FonctionsUtiles.TABSTRINGNULL ();
			} else {
				int val = FonctionsUtiles.nombreDans (';', couches) + 1;
				tabCouchesInv = new IdPosString[val];
				string[] entrees = FonctionsUtiles.couper (couches, ';', val);
				for (int i = 0; i < tabCouchesInv.Length; i++) {
					tabCouchesInv [i] = new IdPosString (entrees [i]);
				}
			}

			if (cubes == string.Empty) {
				tabCNsInv = FonctionsUtiles.TABSTRINGNULL ();
			} else {
				int val = FonctionsUtiles.nombreDans (';', cubes) + 1;
				tabCNsInv = new IdPosString[val];
				string[] entrees = FonctionsUtiles.couper (cubes, ';', val);
				for (int i = 0; i < tabCNsInv.Length; i++) {
					tabCNsInv [i] = new IdPosString (entrees [i]);
				}
			}
		}

		/// <summary>
		/// Deletes the cube entry at pos from map.txt and returns the hidden neighbours that the
		/// removal exposes. If pos lies in a listed layer, the layer is dismantled first so that
		/// the cube has its own entry. The deletion keeps the encoding consistent: a deleted
		/// explicit entry passes its offset on to an explicit follower, and an s follower becomes
		/// explicit because its predecessor is gone.
		/// </summary>
		private static IdPosString[] EnleverCN(MyVectInt pos){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line = string.Empty;
			for (int i = 0; i < 8; i++) {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			if (line != string.Empty) {
				int numCouche = (pos.getY () - 3) / 8;
				int indice = 0;
				for (int i = 0; i < FonctionsUtiles.nombreDans (';', line); i++) {
					string entree = string.Empty;
					char c = line [indice];
					while (c != ';') {
						entree += c;
						indice++;
						c = line [indice];
					}
					string[] champs = FonctionsUtiles.couper (entree, ',', 2);
					int nb = int.Parse (champs [0]);
					if (nb == numCouche) {
						readFile.Close ();
						readFile.Dispose ();
						// Dismantling rewrites the file, so the search stops here and the cube
						// scan below restarts from the top.
						DemantelerCouche (numCouche);
						pst.valeur = 0;
						break;
					}
					indice++;
					c = line [indice];
					if (c == 'F') {
						break;
					}
				}
			}
			readFile.Close ();
			readFile.Dispose ();

			pst.valeur = 0;
			readFile = new StreamReader (pathMap);
			line = FonctionsUtiles.MyReadLine (readFile, pst);

			while (line != "Cubes normaux") {
				line = FonctionsUtiles.MyReadLine (readFile, pst);
			}
			line = FonctionsUtiles.MyReadLine (readFile, pst);
			// Offset of the first cube entry, used to tell whether the deleted entry was the only
			// one.
			long pstRef = pst.valeur;
			line = nextCNDet (readFile);
			IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
			MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
			bool doing = true;
			while (doing) {
				MyVectInt posDuCN;
				string id;
				string atribs;
				if (line == "s") {
					posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
					id = precedent.getId ();
					atribs = precedent.getAttrib ();
				} else {
					DetailsCube dtls = new DetailsCube (line);
					posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
					posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
					posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
					posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
					atribs = dtls.obtenirAttribWIndest ();
					id = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						id = id + line [i];
					}
				}

				if (posDuCN.getY () == pos.getY () && posDuCN.getX () == pos.getX () && posDuCN.getZ () == pos.getZ ()) {
					doing = false;
					long pstRedRef = pst.valeur;
					string s = nextCNDet (readFile);
					if (s != "null") {
						if (s != "s") {
							// A deleted s entry was never a base, so an explicit follower needs no
							// change.
							if (line == "s") {
								pst.valeur = pstRedRef;
								pst.valeur = pst.valeur - line.Length - 1;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + 1, string.Empty, string.Empty);
							} else {
								DetailsCube dtls2 = new DetailsCube (s);
								// The follower was relative to the deleted entry; adding the
								// deleted entry's own offset makes it relative to the base before
								// it.
								MyVectInt posRel = new MyVectInt (dtls2.getX () + (posDuCN.getX () - deltaSupPos.getX ()), dtls2.getY () + (posDuCN.getY () - deltaSupPos.getY ()), dtls2.getZ () + (posDuCN.getZ () - deltaSupPos.getZ ()));
								string id2 = string.Empty;
								for (int i = 0; i < carMaxId; i++) {
									id2 = id2 + s [i];
								}
								string atrbts2 = dtls2.obtenirAttribWIndest ();
								string strRpl2 = id2 + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + atrbts2 + ";";
								pst.valeur = pst.valeur - s.Length - line.Length - 2;
								readFile.Close ();
								readFile.Dispose ();
								ReplaceThenWrite (line.Length + s.Length + 2, strRpl2, string.Empty);
							}
						} else {
							// The s follower becomes explicit. Its absolute position is the
							// deleted cube's Z + 8, written relative to the base before the
							// deleted entry.
							MyVectInt sDeRef = new MyVectInt (posDuCN.getX () - deltaSupPos.getX (), posDuCN.getY () - deltaSupPos.getY (), posDuCN.getZ () + 8 - deltaSupPos.getZ ());
							string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atribs + ";";
							long pstRed = pst.valeur;
							string s2 = nextCNDet (readFile);

							bool doing2 = true;
							while (doing2) {
								if (s2 != "null") {
									if (s2 != "s") {
										DetailsCube dtls2 = new DetailsCube (s2);
										MyVectInt posRel;
										// The next explicit entry's old base was the deleted
										// entry's base when the deleted entry was s, or the
										// deleted entry itself when it was explicit. In both cases
										// the new base is the converted follower.
										if (line == "s") {
											posRel = new MyVectInt (dtls2.getX () - sDeRef.getX (), dtls2.getY () - sDeRef.getY (), dtls2.getZ () - sDeRef.getZ ());
										} else {
											posRel = new MyVectInt (dtls2.getX (), dtls2.getY (), dtls2.getZ () - 8);
										}
										string atrbts2 = dtls2.obtenirAttribWIndest ();
										string id2 = string.Empty;
										for (int i = 0; i < carMaxId; i++) {
											id2 = id2 + s2 [i];
										}
										string strRpl3 = id2 + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + atrbts2 + ";";

										pst.valeur = pst.valeur - s2.Length - 1;
										readFile.Close ();
										readFile.Dispose ();
										ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
										doing2 = false;
									} else {
										s2 = nextCNDet (readFile);
									}
								} else {
									doing2 = false;
								}
							}
							pst.valeur = pstRed;
							pst.valeur = pst.valeur - s.Length - line.Length - 2;
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + s.Length + 2, strRpl2, string.Empty);
						}
					} else {
						pst.valeur = pstRedRef;
						pst.valeur = pst.valeur - line.Length - 1;
						readFile.Close ();
						readFile.Dispose ();
						// As the only entry of the section, it is removed together with the
						// character after its ';'.
						if (pstRef == pst.valeur) {
							ReplaceThenWrite (line.Length + 2, string.Empty, string.Empty);
						} else {
							ReplaceThenWrite (line.Length + 1, string.Empty, string.Empty);
						}
					}

				}

				if (doing) {
					precedent.setPosInt (posDuCN);
					precedent.setId(id);
					precedent.setAttrib(atribs);
					if (line != "s") {
						deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
					}
					line = nextCNDet (readFile);
				}
				if (!doing) {
					readFile.Close ();
					readFile.Dispose ();
				}
			}

			// Neighbours are checked in the container first, which Enlever has already updated, so
			// the file is scanned only where a cube exists.
			bool[] invisibles = new bool[6];
			IdPosString[] positions = new IdPosString[6];
			if (IsACNThere (new MyVectInt (pos.getX (), pos.getY () + 8, pos.getZ ()))) {
				positions [0] = IsInvisible (new MyVectInt (pos.getX (), pos.getY () + 8, pos.getZ ()));
			} else {
				positions [0] = FonctionsUtiles.POSSTRINGNULL ();
			}
			if (IsACNThere (new MyVectInt (pos.getX (), pos.getY () - 8, pos.getZ ()))) {
				positions [1] = IsInvisible (new MyVectInt (pos.getX (), pos.getY () - 8, pos.getZ ()));
			} else {
				positions [1] = FonctionsUtiles.POSSTRINGNULL ();
			}
			if (IsACNThere (new MyVectInt (pos.getX () + 8, pos.getY (), pos.getZ ()))) {
				positions [2] = IsInvisible (new MyVectInt (pos.getX () + 8, pos.getY (), pos.getZ ()));
			} else {
				positions [2] = FonctionsUtiles.POSSTRINGNULL ();
			}
			if (IsACNThere (new MyVectInt (pos.getX () - 8, pos.getY (), pos.getZ ()))) {
				positions [3] = IsInvisible (new MyVectInt (pos.getX () - 8, pos.getY (), pos.getZ ()));
			} else {
				positions [3] = FonctionsUtiles.POSSTRINGNULL ();
			}
			if (IsACNThere (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () + 8))) {
				positions [4] = IsInvisible (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () + 8));
			} else {
				positions [4] = FonctionsUtiles.POSSTRINGNULL ();
			}
			if (IsACNThere (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () - 8))) {
				positions [5] = IsInvisible (new MyVectInt (pos.getX (), pos.getY (), pos.getZ () - 8));
			} else {
				positions [5] = FonctionsUtiles.POSSTRINGNULL ();
			}

			int nbInvisibles = 0;
			for (int i = 0; i < 6; i++) {
				if(FonctionsUtiles.estNull(positions [i])){
					invisibles [i] = false;
				} else {
					nbInvisibles++;
					invisibles [i] = true;
				}
			}

			if (nbInvisibles > 0) {
				IdPosString[] returnVal = new IdPosString[nbInvisibles];
				int j = 0;
				for (int i = 0; i < 6; i++) {
					if (invisibles [i]) {
						returnVal [j] = positions [i];
						j++;
					}
				}
				return returnVal;
			} else {
				return FonctionsUtiles.TABSTRINGNULL ();
			}
		}

		/// <summary>
		/// Overwrites part of a stored entry's attributes: the characters of ips.getAttrib()
		/// replace those starting at index posAt, and the file changes only if they differ. With
		/// stored attributes abcd, posAt 1 and XY, the result is aXYd. An object entry keeps its
		/// raw relative positions, so no other entry moves. A normal cube first leaves its layer,
		/// if that layer is listed. Its s handling follows setInvisibleCN, because changed
		/// attributes break the copy relation with the neighbouring entries.
		/// </summary>
		public static void modifierAtrbts(IdPosString ips, int posAt){
			pst.valeur = 0;
			StreamReader readFile = new StreamReader (pathMap);
			string line;

			if (!FonctionsUtiles.getCN (ips.getId ())) {
				MyVectInt IPP = ips.getPosInt();
				line = FonctionsUtiles.MyReadLine (readFile, pst);

				while (line != "Objets") {
					line = FonctionsUtiles.MyReadLine (readFile, pst);
				}
				line = FonctionsUtiles.MyReadLine (readFile, pst);
				line = nextAnorDet (readFile);
				MyVectInt precedent = new MyVectInt (0, 0, 0);

				bool doing = true;
				while (doing) {
					DetailsObjets dtlsO = new DetailsObjets (line);
					MyVectInt posDeLaLigne = new MyVectInt (dtlsO.getPosInt().getX (), dtlsO.getPosInt().getY (), dtlsO.getPosInt().getZ ());
					posDeLaLigne.setX (posDeLaLigne.getX () + precedent.getX ());
					posDeLaLigne.setY (posDeLaLigne.getY () + precedent.getY ());
					posDeLaLigne.setZ (posDeLaLigne.getZ () + precedent.getZ ());
					string idLigne = string.Empty;
					for (int i = 0; i < carMaxId; i++) {
						idLigne = idLigne + dtlsO.getIdAttribRot()[i];
					}
					if (posDeLaLigne.getY () == IPP.getY () && posDeLaLigne.getX () == IPP.getX () && posDeLaLigne.getZ () == IPP.getZ () && ips.getId() == idLigne) {
						doing = false;
						// The attributes begin right after the id, so indices counted from posAt
						// exclude the id.
						string rawAtrbts = dtlsO.getIdAttribRot ().Substring (idLigne.Length);
						string modAtrbts = string.Empty;
						string chkAtrbts = string.Empty;
						int indice = posAt;
						for (int i = 0; i < ips.getAttrib().Length; i++) {
							chkAtrbts += rawAtrbts [indice];
							indice++;
						}
						if (chkAtrbts != ips.getAttrib()) {
							indice = posAt;
							modAtrbts = rawAtrbts;
							for (int i = 0; i < ips.getAttrib().Length; i++) {
								StringBuilder sb = new StringBuilder (modAtrbts);
								sb [indice] = ips.getAttrib()[i];
								modAtrbts = sb.ToString ();
								indice++;
							}
						}
						// An empty modAtrbts means the characters already matched, so nothing is
						// written.
						if (modAtrbts != string.Empty) {
							string idCor = string.Empty;
							for (int i = 0; i < carMaxId; i++) {
								idCor = idCor + dtlsO.getIdAttribRot () [i];
							}
							// The entry is rebuilt from its raw offsets, not from the absolute
							// position, so the entries after it stay valid.
							string str4 = "(" + dtlsO.getPosInt().getX ().ToString () + "," + dtlsO.getPosInt().getY ().ToString () + "," + dtlsO.getPosInt().getZ ().ToString () + ")(" + dtlsO.getPos ().x.ToString (CultureInfo.InvariantCulture) + "," + dtlsO.getPos ().y.ToString (CultureInfo.InvariantCulture) + "," + dtlsO.getPos ().z.ToString (CultureInfo.InvariantCulture) + ")" + idCor + modAtrbts + ";";
							pst.valeur = pst.valeur - line.Length - 1;
							readFile.Close ();
							readFile.Dispose ();
							ReplaceThenWrite (line.Length + 1, str4, string.Empty);
						}
					}
					if (doing) {
						precedent.setX (posDeLaLigne.getX ());
						precedent.setY (posDeLaLigne.getY ());
						precedent.setZ (posDeLaLigne.getZ ());
						line = nextAnorDet (readFile);
					}
				} 
			} else {
				MyVectInt cubeCherche = ips.getPosInt();
				line = FonctionsUtiles.MyReadLine (readFile, pst);

				// The layer list is read two lines below the Couches header.
				while (line != "Couches") {
					line = FonctionsUtiles.MyReadLine (readFile, pst);
				}
				line = FonctionsUtiles.MyReadLine (readFile, pst);
				line = FonctionsUtiles.MyReadLine (readFile, pst);
				if (line != string.Empty) {
					int numCouche = (cubeCherche.getY () - 3) / 8;
					int indice = 0;
					for (int i = 0; i < FonctionsUtiles.nombreDans (';', line); i++) {
						string entree = string.Empty;
						char c = line [indice];
						while (c != ';') {
							entree += c;
							indice++;
							c = line [indice];
						}
						string[] champs = FonctionsUtiles.couper (entree, ',', 2);
						int nb = int.Parse (champs [0]);
						if (nb == numCouche) {
							readFile.Close ();
							readFile.Dispose ();
							DemantelerCouche (numCouche);
							pst.valeur = 0;
							break;
						}
						indice++;
						c = line [indice];
						if (c == 'F') {
							break;
						}
					}
				}
				readFile.Close ();
				readFile.Dispose ();
				pst.valeur = 0;
				readFile = new StreamReader (pathMap);
				line = FonctionsUtiles.MyReadLine (readFile, pst);

				while (line != "Cubes normaux") {
					line = FonctionsUtiles.MyReadLine (readFile, pst);
				}
				line = FonctionsUtiles.MyReadLine (readFile, pst);
				line = nextCNDet (readFile);
				IdPosString precedent = new IdPosString(new MyVectInt (0, 0, 0), string.Empty);
				MyVectInt deltaSupPos = new MyVectInt (0, 0, 0);
				bool doing = true;
				while (doing) {
					MyVectInt posDuCN;
					string id;
					string atribs;
					if (line == "s") {
						posDuCN = new MyVectInt (precedent.getPosInt().getX (), precedent.getPosInt().getY (), precedent.getPosInt().getZ () + 8);
						id = precedent.getId ();
						atribs = precedent.getAttrib ();
					} else {
						DetailsCube dtls = new DetailsCube (line);
						posDuCN = new MyVectInt (dtls.getX (), dtls.getY (), dtls.getZ ());
						posDuCN.setX (posDuCN.getX () + deltaSupPos.getX ());
						posDuCN.setY (posDuCN.getY () + deltaSupPos.getY ());
						posDuCN.setZ (posDuCN.getZ () + deltaSupPos.getZ ());
						atribs = dtls.obtenirAttribWIndest ();
						id = string.Empty;
						for (int i = 0; i < carMaxId; i++) {
							id = id + line [i];
						}
					}

					if (posDuCN.getY () == cubeCherche.getY () && posDuCN.getX () == cubeCherche.getX () && posDuCN.getZ () == cubeCherche.getZ ()) {
						doing = false;
						string modAtrbts = string.Empty;
						string chkAtrbts = string.Empty;
						int indice = posAt;
						for (int i = 0; i < ips.getAttrib().Length; i++) {
							chkAtrbts += atribs [indice];
							indice++;
						}
						if (chkAtrbts != ips.getAttrib()) {
							indice = posAt;
							modAtrbts = atribs;
							for (int i = 0; i < ips.getAttrib().Length; i++) {
								StringBuilder sb = new StringBuilder (modAtrbts);
								sb [indice] = ips.getAttrib()[i];
								modAtrbts = sb.ToString ();
								indice++;
							}
						}
						if (modAtrbts != string.Empty) {
							if (line == "s") {
								MyVectInt posRel = new MyVectInt (posDuCN.getX () - deltaSupPos.getX (), posDuCN.getY () - deltaSupPos.getY (), posDuCN.getZ () - deltaSupPos.getZ ());
								string strRpl = id + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + modAtrbts + ";";

								long pstRelRed = pst.valeur;
								string s = nextCNDet (readFile);
								if (s != "null") {
									if (s != "s") {
										DetailsCube dtls2 = new DetailsCube (s);
										MyVectInt posRel2 = new MyVectInt (dtls2.getX () - posRel.getX (), dtls2.getY () - posRel.getY (), dtls2.getZ () - posRel.getZ ());
										string id2 = string.Empty;
										for (int i = 0; i < carMaxId; i++) {
											id2 = id2 + s [i];
										}
										string atrbts2 = dtls2.obtenirAttribWIndest ();
										string strRpl2 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";
										pst.valeur = pst.valeur - s.Length - line.Length - 2;
										readFile.Close ();
										readFile.Dispose ();
										ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
									} else {
										MyVectInt sDeRef = new MyVectInt (0, 0, 8);
										string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atribs + ";";
										long pstRed = pst.valeur;
										string s2 = nextCNDet (readFile);

										bool doing2 = true;
										while (doing2) {
											if (s2 != "null") {
												if (s2 != "s") {
													DetailsCube dtls2 = new DetailsCube (s2);
													MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX() - posRel.getX (), dtls2.getY () - sDeRef.getY() - posRel.getY (), dtls2.getZ () - sDeRef.getZ()-posRel.getZ ());
													string atrbts2 = dtls2.obtenirAttribWIndest ();
													string id2 = string.Empty;
													for (int i = 0; i < carMaxId; i++) {
														id2 = id2 + s2 [i];
													}
													string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

													pst.valeur = pst.valeur - s2.Length - 1;
													readFile.Close ();
													readFile.Dispose ();
													ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
													doing2 = false;
												} else {
													s2 = nextCNDet (readFile);
												}
											} else {
												doing2 = false;
											}
										}
										pst.valeur = pstRed;
										pst.valeur = pst.valeur - s.Length - line.Length - 2;
										readFile.Close ();
										readFile.Dispose ();
										ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
									}
								} else {
									pst.valeur = pstRelRed;
									pst.valeur = pst.valeur - line.Length - 1;
									readFile.Close ();
									readFile.Dispose ();
									ReplaceThenWrite (line.Length + 1, strRpl, string.Empty);
								}
							} else {
								// The explicit entry is rewritten with the new attributes at its
								// unchanged offset from the same base.
								long pstRedRed = pst.valeur;
								string s = nextCNDet (readFile);
								MyVectInt posRel = new MyVectInt (posDuCN.getX () - deltaSupPos.getX (), posDuCN.getY () - deltaSupPos.getY (), posDuCN.getZ () - deltaSupPos.getZ ());
								string strRpl = id + "-[" + posRel.getX () + "," + posRel.getY () + "," + posRel.getZ () + "]" + modAtrbts + ";";
								if (s == "null") {
									pst.valeur = pstRedRed - line.Length - 1;
									readFile.Close ();
									readFile.Dispose ();
									ReplaceThenWrite (line.Length + 1, strRpl, string.Empty);
								} else if (s != "s") {
									pst.valeur = pstRedRed - line.Length - 1;
									readFile.Close ();
									readFile.Dispose ();
									ReplaceThenWrite (line.Length + 1, strRpl, string.Empty);
								} else {
									// A following s would copy the new attributes, so it becomes
									// explicit at [0,0,8] with the old ones, and the next explicit
									// entry loses that (0,0,8).
									MyVectInt sDeRef = new MyVectInt (0, 0, 8);
									string strRpl2 = id + "-[" + (sDeRef.getX ()) + "," + (sDeRef.getY()) + "," + (sDeRef.getZ()) + "]" + atribs + ";";
									long pstRed = pst.valeur;
									string s2 = nextCNDet (readFile);

									bool doing2 = true;
									while (doing2) {
										if (s2 != "null") {
											if (s2 != "s") {
												DetailsCube dtls2 = new DetailsCube (s2);
												MyVectInt posRel2 = new MyVectInt (dtls2.getX () - sDeRef.getX(), dtls2.getY () - sDeRef.getY(), dtls2.getZ () - sDeRef.getZ());
												string atrbts2 = dtls2.obtenirAttribWIndest ();
												string id2 = string.Empty;
												for (int i = 0; i < carMaxId; i++) {
													id2 = id2 + s2 [i];
												}
												string strRpl3 = id2 + "-[" + posRel2.getX () + "," + posRel2.getY () + "," + posRel2.getZ () + "]" + atrbts2 + ";";

												pst.valeur = pst.valeur - s2.Length - 1;
												readFile.Close ();
												readFile.Dispose ();
												ReplaceThenWrite (s2.Length + 1, strRpl3, string.Empty);
												doing2 = false;
											} else {
												s2 = nextCNDet (readFile);
											}
										} else {
											doing2 = false;
										}
									}
									pst.valeur = pstRed;
									pst.valeur = pst.valeur - s.Length - line.Length - 2;
									readFile.Close ();
									readFile.Dispose ();
									ReplaceThenWrite (line.Length + s.Length + 2, strRpl + strRpl2, string.Empty);
								}
							}
						}
					}

					if (doing) {
						precedent.setPosInt (posDuCN);
						precedent.setId(id);
						precedent.setAttrib(atribs);
						if (line != "s") {
							deltaSupPos = new MyVectInt (posDuCN.getX (), posDuCN.getY (), posDuCN.getZ ());
						}
						line = nextCNDet (readFile);
					}
				}
			}

			readFile.Close ();
			readFile.Dispose ();
		}



		/// <summary>
		/// Rebuilds the lookup containers from three ';'-separated strings: layers, single cubes
		/// and objects. The containers are sized from the first line of map.txt. A layer expands to
		/// one cube per grid cell at its Y; for a map size of X 24 and Z 16 that means X 3, 11, 19
		/// and Z 3, 11, so 6 cubes.
		/// </summary>
		private void ConfigurerTabPerf(string[] args){
			string couches = args [0];
			string cubes = args [1];
			string objs = args [2];

			StreamReader readFile = new StreamReader (sydenor.SceneMgr.getLevelFolder () + "map.txt");
			MyVectInt tailleMap = new MyVectInt (readFile.ReadLine ());
			tabCNsPerf = new ObjContainer (tailleMap);
			tabCNsPerfPos = new CNsContainer (tailleMap);
			tabObjPerf = new ObjContainer (tailleMap);
			readFile.Close ();

			if (couches != string.Empty) {
				int val = FonctionsUtiles.nombreDans (';', couches) + 1;
				string[] tab = FonctionsUtiles.couper (couches, ';', val);
				for (int i = 0; i < val; i++) {
					IdPosStruct ip = new IdPosStruct (tab [i]);
					for (int j = 0; j < tailleMap.getX ()/8; j++) {
						for (int k = 0; k < tailleMap.getZ ()/8; k++) {
							tabCNsPerfPos.addElement (new MyVectInt (j * 8 + 3, ip.getPosInt().getY (), k * 8 + 3));
							tabCNsPerf.addElement (new IdPosStruct (new MyVectInt (j * 8 + 3, ip.getPosInt().getY (), k * 8 + 3), ip.getId ()));
						}
					}
				}
			}

			if (cubes != string.Empty) {
				int val = FonctionsUtiles.nombreDans (';', cubes) + 1;
				string[] tab = FonctionsUtiles.couper (cubes, ';', val);
				for (int i = 0; i < val; i++) {
					IdPosStruct ip = new IdPosStruct (tab [i]);
					tabCNsPerf.addElement (ip);
					tabCNsPerfPos.addElement (ip.getPosInt());
				}
			}

			if (objs != string.Empty) {
				int val = FonctionsUtiles.nombreDans (';', objs) + 1;
				string[] tab = FonctionsUtiles.couper (objs, ';', val);
				for (int i = 0; i < val; i++) {
					tabObjPerf.addElement (new IdPosStruct (tab [i]));
				}
			}
		}

		/// <summary>
		/// Inventory flag for an id. An id that is not found leaves index 0, so the first slot's
		/// flag is returned.
		/// </summary>
		private static bool estCubeNormal(string id){
			int index = 0;
			for (int i = 0; i < nObjInv; i++) {
				if (idObjetsInv [i] == id) {
					index = i;
					break;
				}
			}
			return cubeNormal [index];
		}

		/// <summary>
		/// Normal cubes go into both cube containers, so that position-only and id-aware lookups
		/// agree.
		/// </summary>
		private static void AjouterTabPerf(IdPosStruct ip){
			if (!estCubeNormal (ip.getId ())) {
				tabObjPerf.addElement (ip);
			} else {
				tabCNsPerfPos.addElement (ip.getPosInt ());
				tabCNsPerf.addElement (ip);
			}
		}

		private static void EnleverTabPerf(IdPosStruct ip){
			if (!estCubeNormal (ip.getId ())) {
				tabObjPerf.RemoveElement (ip);
			} else {
				tabCNsPerfPos.RemoveElement (ip.getPosInt ());
				tabCNsPerf.RemoveElement (ip);
			}
		}

		/// <summary>
		/// Start reassigns pathMap, so a path set before Start runs is replaced.
		/// </summary>
		public static void setPathMap(string nouveauChemin){
			pathMap = nouveauChemin;
		}

		/// <summary>
		/// Same as Enlever, except that the lookup containers are left unchanged. The neighbour
		/// checks in EnleverCN therefore still see the removed cube.
		/// </summary>
		public static void EnleverSansTabPerf(IdPosStruct ip){
			if (FonctionsUtiles.getCN (ip.getId ())) {
				IdPosString[] resultats = EnleverCN (ip.getPosInt());
				if (!FonctionsUtiles.estNull (resultats)) {
					for (int i = 0; i < resultats.Length; i++) {
						string[] dtls = FonctionsUtiles.couper (resultats [i].getAttrib(), ';', 2);
						if (dtls[1] != "n") {
							int numCouche = int.Parse (dtls [1].Substring (1));
							DemantelerCouche (numCouche);
							pst.valeur = 0;
						}
						setVisibleCN (resultats [i].getPosInt());
						GameObject.Find ("Constructeur").SendMessage ("CreerCN", new IdPosString(resultats [i].getId (), resultats [i].getPosInt(), dtls [0]));
					}
				}
			} else {
				EnleverAnorm (ip);
			}
		}
	}
}
