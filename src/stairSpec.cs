/*
 * Picks the mesh, rotation and material of a stair piece from the stair pieces around it on a grid
 * whose neighbours sit 8 units apart. maj and majMod run the same decision tree and differ only in
 * the manager they query: smanag.stairsMgr or smanag.stairMgrMod. Each reads the piece's rotation
 * name, integer position and id from the ObjBasicScript on the same GameObject. It then looks on
 * either side for a crosswise neighbour, meaning a piece whose fallback yaw differs from this
 * one's by 90 degrees, and chooses shape 1, 2 or 3 with a matching angle. Both methods write the
 * MeshFilter mesh, the renderer material and transform.eulerAngles, and for id "28" they finish by
 * taking a material by index from the CompManager object.
 */
using UnityEngine;

/// <summary>
/// Keeps no fields; every call rebuilds the piece's look from its ObjBasicScript data and the
/// current contents of the queried manager, so calling it again after a neighbour changes refreshes
/// the shape.
/// </summary>
public class stairSpec : MonoBehaviour {

	/// <summary>
	/// Recomputes this piece against smanag.stairsMgr. Crosswise neighbours are tested in a fixed
	/// order (posChk1 with nforme1, posChk1 with nforme2, posChk2 with nforme1, posChk2 with
	/// nforme2), and the first hit decides the case. When none of them hits, shape 1 is used. The
	/// local forme records the chosen shape so the id "28" step at the end can index the material.
	/// </summary>
	public void maj(){
		// The material name is captured before any material assignment below, so the id "28"
		// variant comes from the material the piece carried when the call began.
		string nomMat = GetComponent<Renderer>().sharedMaterial.name;
		// Starts at 1 so that any path which sets no shape still feeds shape 1 into the id "28"
		// index.
		int forme = 1;
		Utiles.MyVectInt posChk1 = new Utiles.MyVectInt (0,0,0);
		Utiles.MyVectInt posChk2 = new Utiles.MyVectInt (0,0,0);
		// If nr is none of R0 to R7, both names stay empty and both check positions stay (0,0,0),
		// because no setup branch below runs.
		string nforme1 = string.Empty;
		string nforme2 = string.Empty;

		// nr is the rotation name and pos the integer grid position. Both choose which neighbours
		// are looked up, so they must already be set on ObjBasicScript when this runs.
		string nr = GetComponent<ObjBasicScript>().getNomRot();
		Utiles.MyVectInt pos = GetComponent<ObjBasicScript>().getPosInt();
		string id = GetComponent<ObjBasicScript>().getId();
		
		// R2 and R3 look for crosswise pieces named R4 or R5 one step along X. Example: an R2 at
		// (16,0,16) checks (24,0,16) as posChk1 and (8,0,16) as posChk2.
		if (nr == "R2" || nr == "R3") {
			posChk1 = new Utiles.MyVectInt(pos.getX()+8, pos.getY(), pos.getZ());
			posChk2 = new Utiles.MyVectInt(pos.getX()-8, pos.getY(), pos.getZ());
			nforme1 = "R4";
			nforme2 = "R5";
		}
		else if (nr == "R0" || nr == "R1") {
			posChk1 = new Utiles.MyVectInt(pos.getX()+8, pos.getY(), pos.getZ());
			posChk2 = new Utiles.MyVectInt(pos.getX()-8, pos.getY(), pos.getZ());
			nforme1 = "R6";
			nforme2 = "R7";
		}
		else if (nr == "R4" || nr == "R5") {
			posChk1 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()+8);
			posChk2 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()-8);
			nforme1 = "R2";
			nforme2 = "R3";
		}
		else if (nr == "R6" || nr == "R7") {
			posChk1 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()+8);
			posChk2 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()-8);
			nforme1 = "R0";
			nforme2 = "R1";
		}
		
		// Case one is a crosswise neighbour on the posChk1 side named nforme1. In this case and in
		// the next one, R2, R5, R0 and R7 get shape 3, and R3, R4, R1 and R6 get shape 2.
		if (smanag.stairsMgr.contientWConf(posChk1, nforme1)){
			// Tracing the R2 at (16,0,16): an R4 at (24,0,16) gives shape 3 at angle (0,0,0). If
			// another R2 also sits at (16,0,24), the inner check replaces this with shape 1 at
			// (0,-90,0).
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				// Id "28" skips getMat here, because its material is picked by index from
				// CompManager after the shape is known.
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
				// This second check runs along the piece's own axis (Z for R2, the other axis from
				// the crosswise check) and looks for a piece with the same rotation name. A hit
				// sets shape 1 with the same angle that the fallback branch gives R2.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			
			// This starts a new if chain rather than continuing the else-if chain above. nr holds
			// a single value, so at most one branch of the two chains runs per call.
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
				// R5 runs its own-axis check toward negative X. In the next case it runs it toward
				// positive X.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 0);
				}
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
				// Both the shape 3 angle and the shape 1 override angle are (0,-90,180) here, so
				// in this branch the override changes only the mesh and forme.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 180);
				}
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
				// R7 checks for a same-named piece one step toward negative X and keeps
				// (0,180,180), the fallback R7 angle.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 180);
				}
			}
		}
		else if (smanag.stairsMgr.contientWConf(posChk1, nforme2)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
				// R2 checks toward negative Z here, where case one checked toward positive Z.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				// The same R3 shape 2 result as in case one, but rotated (0,90,0) instead of
				// (0,0,0), because the neighbour carries the other name.
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
				// R5 checks toward positive X here, where case one checked toward negative X.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 0);
				}
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
				// For R0 the shape 3 angle (0,180,180) differs from the override angle
				// (0,-90,180), so a same-named piece at negative Z also turns the piece.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 180);
				}
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
				// R7 overrides to (0,180,180) from its shape 3 angle of (0,90,180).
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 180);
				}
			}
		}
		else if (smanag.stairsMgr.contientWConf(posChk2, nforme1)){
			// Tracing the R2 at (16,0,16) again: with no hit at (24,0,16) but an R4 at (8,0,16),
			// it ends here as shape 2 at (0,-90,0).
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
				// R3 checks its own axis toward positive Z and, on a hit, falls back to the R3
				// fallback angle (0,90,0).
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 0);
				}
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
				// R4 checks toward negative X. The shape 3 angle and the override angle are both
				// (0,0,0), so only the mesh and forme change.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			
			// A separate chain again, as in the earlier cases; only the branch matching nr runs.
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
				// R1 turns from (0,0,180) to (0,90,180) when a same-named piece sits one step
				// toward positive Z.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 180);
				}
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
				// R6 looks toward negative X for a same-named piece and then uses the fallback R6
				// angle (0,0,180).
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 180);
				}
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
		}
		else if (smanag.stairsMgr.contientWConf(posChk2, nforme2)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
				// R3 checks toward negative Z here, where case three checked toward positive Z; a
				// hit turns it from (0,180,0) to (0,90,0).
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 0);
				}
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
				// The straight override resets the angle to the straight R4 value of (0, 0, 0).
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			
			// R5 with a crosswise R3 on its negative Z side ends as shape 2 at (0,90,0).
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
				// R1 keeps (0,90,180) whether or not the override fires; the mesh and forme still
				// change to shape 1.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 180);
				}
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
				// R6 checks toward positive X and keeps the (0,0,180) angle when it switches to
				// shape 1.
				if (smanag.stairsMgr.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 180);
				}
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
		}
		else{
			GetComponent<MeshFilter>().mesh = smanag.stairsMgr.getForme(1);
				forme = 1;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairsMgr.getMat(1, id);
				}
				// These are the base angles for shape 1. In both methods every own-axis override
				// above sets exactly the angle listed here for its nr, so a shape 1 piece faces
				// the same way whichever path produced it.
				if (nr == "R0"){
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
			else if (nr == "R1"){
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R2"){
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			else if (nr == "R3"){
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R4"){
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			else if (nr == "R5"){
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R6"){
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R7"){
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
		}
		
		// Runs after the whole tree, so forme holds the final shape, including any shape 1
		// override.
		if (id == "28"){
			string sorte = string.Empty;
			
			// The three base names count as variant 0 even though "28v2" and "28v3" end in a
			// digit, because they are matched here before the last-character rule.
			if (nomMat == "28" || nomMat == "28v2" || nomMat == "28v3"){
				sorte = "0";
			}
			else{
				// Any other name supplies its last character as the variant. If that character is
				// not a digit, int.Parse below throws a FormatException.
				sorte = string.Empty + nomMat[nomMat.Length - 1];
			}
			
			// Each shape owns a block of nine indices: shape 1 starts at 0, shape 2 at 9 and shape
			// 3 at 18.
			int nMat = 0;
			
			// Example: a name ending in 4 gives 4 for shape 1, 9+4=13 for shape 2, and 18+4=22 for
			// shape 3.
			if (forme == 1){
				nMat = int.Parse (sorte);
			}
			else if (forme == 2){
				nMat = 9 + int.Parse (sorte);
			}
			else if (forme == 3){
				nMat = 18 + int.Parse (sorte);
			}
			
			// GameObject.Find searches the scene by name on every call, so an active object named
			// CompManager with a CompManager component must exist. If it does not, this line
			// throws a NullReferenceException.
			GetComponent<Renderer> ().material = GameObject.Find ("CompManager").GetComponent<CompManager>().getMaterial("28", nMat);
		}
	}
	
	/// <summary>
	/// The same decision tree as maj, with the same offsets, angles and index rule, except that
	/// every neighbour lookup, mesh and material comes from smanag.stairMgrMod. A change to either
	/// method's tree has to be made in both for the two to stay in step.
	/// </summary>
	public void majMod(){
		// As in maj, the name is read before any material is assigned, so the variant reflects the
		// material present at the start of the call.
		string nomMat = GetComponent<Renderer>().sharedMaterial.name;
		int forme = 1;
		Utiles.MyVectInt posChk1 = new Utiles.MyVectInt (0,0,0);
		Utiles.MyVectInt posChk2 = new Utiles.MyVectInt (0,0,0);
		string nforme1 = string.Empty;
		string nforme2 = string.Empty;
		
		// The inputs come from ObjBasicScript just as in maj; only the manager queried below is
		// different.
		string nr = GetComponent<ObjBasicScript>().getNomRot();
		Utiles.MyVectInt pos = GetComponent<ObjBasicScript>().getPosInt();
		string id = GetComponent<ObjBasicScript>().getId();
		
		// The offsets and partner names here match maj exactly: X-axis lookups pairing with R4/R5
		// or R6/R7 for R0 to R3, and Z-axis lookups pairing with R2/R3 or R0/R1 for R4 to R7.
		if (nr == "R2" || nr == "R3") {
			posChk1 = new Utiles.MyVectInt(pos.getX()+8, pos.getY(), pos.getZ());
			posChk2 = new Utiles.MyVectInt(pos.getX()-8, pos.getY(), pos.getZ());
			nforme1 = "R4";
			nforme2 = "R5";
		}
		else if (nr == "R0" || nr == "R1") {
			posChk1 = new Utiles.MyVectInt(pos.getX()+8, pos.getY(), pos.getZ());
			posChk2 = new Utiles.MyVectInt(pos.getX()-8, pos.getY(), pos.getZ());
			nforme1 = "R6";
			nforme2 = "R7";
		}
		else if (nr == "R4" || nr == "R5") {
			posChk1 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()+8);
			posChk2 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()-8);
			nforme1 = "R2";
			nforme2 = "R3";
		}
		else if (nr == "R6" || nr == "R7") {
			posChk1 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()+8);
			posChk2 = new Utiles.MyVectInt(pos.getX(), pos.getY(), pos.getZ()-8);
			nforme1 = "R0";
			nforme2 = "R1";
		}
		
		// The first matching test wins, in the same order as maj: posChk1 with nforme1, then
		// nforme2, then posChk2 with each. A piece with crosswise neighbours on both sides
		// therefore takes its shape from the posChk1 side.
		if (smanag.stairMgrMod.contientWConf(posChk1, nforme1)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
				// Same-named R2 one step toward positive Z in stairMgrMod turns this shape 3
				// result into shape 1 at (0,-90,0).
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			
			// Starts the second chain for R5, R0, R1, R6 and R7; it is independent of the chain
			// above, but only the nr branch runs.
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 0);
				}
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 180);
				}
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 180);
				}
			}
		}
		else if (smanag.stairMgrMod.contientWConf(posChk1, nforme2)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
				// R2 looks toward negative Z here, the opposite direction from the first case.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
				// R5 looks toward positive X for a same-named piece.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 0);
				}
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, -90, 180);
				}
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 180, 180);
				}
			}
		}
		else if (smanag.stairMgrMod.contientWConf(posChk2, nforme1)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
				// R3 looks toward positive Z and reverts to its fallback angle (0,90,0) on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 0);
				}
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 0);
				// R4 looks toward negative X and keeps (0,0,0) as its angle on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
				// R1 looks toward positive Z; a hit changes both the mesh and the roll-preserving
				// angle, to (0,90,180).
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()+8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 180);
				}
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
				// R6 looks toward negative X and settles on (0,0,180) on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()-8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 180);
				}
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
		}
		else if (smanag.stairMgrMod.contientWConf(posChk2, nforme2)){
			if (nr == "R2"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R3"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 0);
				// R3 looks toward negative Z here and turns from (0,180,0) to (0,90,0) on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 0);
				}
			}
			else if (nr == "R4"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
				// R4 looks toward positive X, the opposite side from the previous case's negative
				// X check.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			
			if (nr == "R5"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R0"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
			else if (nr == "R1"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 90, 180);
				// R1 looks toward negative Z and keeps (0,90,180) on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX(),pos.getY(),pos.getZ()-8),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 90, 180);
				}
			}
			else if (nr == "R6"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(3);
				forme = 3;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(3, id);
				}
				transform.eulerAngles = new Vector3(0, 0, 180);
				// R6 looks toward positive X and keeps (0,0,180) on a hit.
				if (smanag.stairMgrMod.contientWConf(new Utiles.MyVectInt(pos.getX()+8,pos.getY(),pos.getZ()),nr)){
					GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
					forme = 1;
					if (id != "28"){
						GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
					}
					transform.eulerAngles = new Vector3(0, 0, 180);
				}
			}
			else if (nr == "R7"){
				GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(2);
				forme = 2;
				if (id != "28"){
					GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(2, id);
				}
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
		}
		else{
			GetComponent<MeshFilter>().mesh = smanag.stairMgrMod.getForme(1);
			forme = 1;
			if (id != "28"){
				GetComponent<MeshRenderer>().material = smanag.stairMgrMod.getMat(1, id);
			}
			// The same base shape 1 angles as in maj, which also match every own-axis override in
			// this method.
			if (nr == "R0"){
				transform.eulerAngles = new Vector3(0, -90, 180);
			}
			else if (nr == "R1"){
				transform.eulerAngles = new Vector3(0, 90, 180);
			}
			else if (nr == "R2"){
				transform.eulerAngles = new Vector3(0, -90, 0);
			}
			else if (nr == "R3"){
				transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else if (nr == "R4"){
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
			else if (nr == "R5"){
				transform.eulerAngles = new Vector3(0, 180, 0);
			}
			else if (nr == "R6"){
				transform.eulerAngles = new Vector3(0, 0, 180);
			}
			else if (nr == "R7"){
				transform.eulerAngles = new Vector3(0, 180, 180);
			}
		}
		
		// This uses the same index rule as maj: the three base names count as variant 0.
		if (id == "28"){
			string sorte = string.Empty;
			
			if (nomMat == "28" || nomMat == "28v2" || nomMat == "28v3"){
				sorte = "0";
			}
			else{
				// A non-digit last character makes int.Parse throw a FormatException, so this step
				// fails before any material is assigned.
				sorte = string.Empty + nomMat[nomMat.Length - 1];
			}
			
			int nMat = 0;
			
			// forme holds the final shape from the tree, so the offsets 0, 9 and 18 select that
			// shape's block. For example, a name ending in 2 with shape 3 gives 18+2=20.
			if (forme == 1){
				nMat = int.Parse (sorte);
			}
			else if (forme == 2){
				nMat = 9 + int.Parse (sorte);
			}
			else if (forme == 3){
				nMat = 18 + int.Parse (sorte);
			}
			
			// As in maj, this looks up the CompManager object by name on every call and throws if
			// that object or its component is absent.
			GetComponent<Renderer> ().material = GameObject.Find ("CompManager").GetComponent<CompManager>().getMaterial("28", nMat);
		}
	}
}
