/*
 * Dresses a player's body parts in a kit material. refreshView picks a kit id from the game mode,
 * the replay data and the keeper role, then loads one material per part from Resources and sets it
 * on the renderer of the child with that part's name. Start applies it once, and later calls
 * repaint the same children.
 */
using UnityEngine;

public class ClothManager : MonoBehaviour {

		private static string[] parts = new string[] {"head","body","upArmLeft","downArmLeft","upArmRight","downArmRight","upLegLeft","downLegLeft","upLegRight","downLegRight" };

		private int clothID=1;

		void Start () {
				refreshView ();
		}

		/// <summary>
		/// Left and right upper arms, upper legs and lower legs each share one material; every
		/// other name, the lower arms included, maps to itself.
		/// </summary>
		private string GetMatName(string partName){
				if(partName=="upArmLeft"){
					return "upArm";	
				}else if(partName=="upArmRight"){
					return "upArm";	
				}else if(partName=="upLegLeft"){
					return "upLeg";	
				}else if(partName=="upLegRight"){
					return "upLeg";	
				}else if(partName=="downLegLeft"){
					return "downLeg";	
				}else if(partName=="downLegRight"){
					return "downLeg";	
				}else{
					return partName;
				}
		}

		public void refreshView(){
			// Needs an APlayer on this object or on a parent.
			APlayer parentAPlayer = GetComponentInParent<APlayer>();
			if(GameSession.mode==GameMode.LEAGUE){
				if(parentAPlayer.isFriend){
					clothID=LeagueClothesSession.myKit;
				}else{
					clothID=LeagueClothesSession.enemeyKit;
				}
			}else{
				if(parentAPlayer.isFriend){
					clothID=Cookie.friendCloth;
				}else{
					clothID=Cookie.enemyCloth;
				}
			}

			if(GameSession.isReplay){
				if(parentAPlayer.isFriend){
					clothID=ReplayManager.data.kit1;		
				}else{
					clothID=ReplayManager.data.kit2;		
				}
			}

			// Replay kits override mode kits, and the keeper kit overrides both.
			if(parentAPlayer.isKeeper){
				clothID=GameSession.keeperCloth;
			}

			for(int i=0,len=parts.Length;i<len;i++){
		
					string upArmMatName=GetMatName(parts[i]);
					// Example: kit 3 and upLegRight load clothes/3/upLeg. A missing material falls
					// back to the default skin, and the part is skipped only if that is missing
					// too.
					Material skinMat=Resources.Load<Material>("clothes/"+clothID+"/"+upArmMatName);

					if(skinMat==null){
						skinMat=Resources.Load<Material>("clothes/"+"default"+"/"+"skin");
					}

					if(skinMat==null){
						continue;
					}

					Transform head = ((Transform)transform.Find(parts[i]));

					if(head==null){
						continue;
					}

					head.GetComponent<MeshRenderer>().sharedMaterial=skinMat;
					head.GetComponent<MeshRenderer>().receiveShadows=false;

			}


		}

}
