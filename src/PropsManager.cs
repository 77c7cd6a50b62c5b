/*
 * Scatters pooled bone and diamond objects at random spots whose y lies between shipPosY - 200 and
 * shipPosY - 10, and marks each one used. Used objects more than 200 units from that y, measured
 * vertically, are freed so a later call can place them again. Bones come in batches of three to
 * five, and a diamond appears on about one call in five.
 */
using System;

using UnityEngine;

namespace LudumDare48 {
    public class PropsManager : MonoBehaviour {
        [SerializeField]
        private BoneController[] _bones;
        [SerializeField]
        private DiamondController[] _diamonds;


        private void Start() {
        }

        public void InstantiateProps(int shipPosY) {
            int boneSpawn = 0;
            // The int overload excludes the upper bound, so the cap is 3, 4 or 5. With a cap of 4,
            // the first four unused bones are placed and the loop stops, so later bones are not
            // checked for recycling on this call.
            int boneSpawnLimit = UnityEngine.Random.Range(3, 6);

            foreach (BoneController bone in _bones) {
                if (bone.BeenUsed() != true) {
                    float posX = UnityEngine.Random.Range(-7, 7);
                    float posY = UnityEngine.Random.Range(shipPosY - 10, shipPosY - 200);

                    bone.transform.position = new Vector3(posX, posY, 0);
                    int angle = UnityEngine.Random.Range(0, 360);
                    bone.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

                    bone.SetBeenUsed(true);

                    boneSpawn++;
                    if (boneSpawn >= boneSpawnLimit) {
                        break;
                    }
                }
                else {
                    // A bone freed here is only placed on a later call, not in this pass.
                    if (Mathf.Abs(bone.transform.position.y - shipPosY) > 200) {
                        bone.SetBeenUsed(false);
                    }
                }
            }

            //Diamonds
            int diamondSpawn = 0;
            // Range returns 0 to 9, so only 8 or 9 give one diamond. With a cap of 0, every
            // diamond falls through to the recycling branch.
            int diamondSpawnLimit = UnityEngine.Random.Range(0, 10) > 7 ? 1 : 0;

            foreach (DiamondController diamond in _diamonds) {
                if (diamond.BeenUsed() != true && diamondSpawn < diamondSpawnLimit) {
                    diamond.transform.parent = this.transform;
                    float posX = UnityEngine.Random.Range(-7, 7);
                    float posY = UnityEngine.Random.Range(shipPosY - 10, shipPosY - 200);

                    diamond.transform.position = new Vector3(posX, posY, 0);
                    float angle = UnityEngine.Random.Range(-30, 30);
                    diamond.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

                    diamond.SetBeenUsed(true);

                    diamondSpawn++;
                    if (diamondSpawn >= diamondSpawnLimit) {
                        break;
                    }
                }
                else {
                    if (Mathf.Abs(diamond.transform.position.y - shipPosY) > 200) {
                        diamond.SetBeenUsed(false);
                    }
                }
            }
        }
    }
}
