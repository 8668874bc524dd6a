/*
 * Shows one melee weapon's part objects and hides the others according to currentWeaponType, and
 * maps the ranged weapon types to their firing points. Both methods read only currentWeaponType,
 * which must be set before calling them, and neither changes it.
 */
using Entitas;
using Entitas.Unity;

using UnityEngine;

using DG.Tweening;
using UnityEngine.Serialization;
//[ Deprecated class. To use Instead: CharacterSkin ]//

namespace ProjectStar
{
    [System.Obsolete("Class isn't used anymore; Functionality is mostly moved to CharacterSkin.", false)]
    public class PlayerWeaponChanger : MonoBehaviour
    {
        public WeaponType currentWeaponType;
        
        [Header("[ Sword ]")]
        public GameObject[] swordParts;

        [Header("[ Claw ]")]
        [FormerlySerializedAs("katanaParts")] public GameObject[] clawParts;

        [Header("[ Shield ]")]
        public GameObject[] shieldParts;

        public FiringPoint wandFiringPoint;
        public FiringPoint gunFiringPoint;
        public FiringPoint nakedRangedFiringPoint;

        FiringPoint emptyFiringPoint = new FiringPoint();

        /// <summary>
        /// Each melee case hides the other two part sets before showing its own. Any other weapon
        /// type, including the ranged ones, leaves every part as it is.
        /// </summary>
        public void UpdateWeaponType()
        {
            switch (currentWeaponType)
            {
                case WeaponType.SWORD:

                    // control claw
                    foreach (var part in clawParts)
                    {
                        part.SetActive(false);
                    }

                    // control shield
                    foreach (var part in shieldParts)
                    {
                        part.SetActive(false);
                    }

                    // control sword
                    foreach (var part in swordParts)
                    {
                        part.SetActive(true);
                    }

                    break;

                case WeaponType.CLAW:


                    // control shield
                    foreach (var part in shieldParts)
                    {
                        part.SetActive(false);
                    }


                    // control sword
                    foreach (var part in swordParts)
                    {
                        part.SetActive(false);
                    }

                    // control claw
                    foreach (var part in clawParts)
                    {
                        part.SetActive(true);
                    }
                    break;

                case WeaponType.SHIELD:

                    // control sword
                    foreach (var part in swordParts)
                    {
                        part.SetActive(false);
                    }

                    // control claw
                    foreach (var part in clawParts)
                    {
                        part.SetActive(false);
                    }

                    // control shield
                    foreach (var part in shieldParts)
                    {
                        part.SetActive(true);
                    }
                    break;
                    
            }
        }

        /// <summary>
        /// Only the three ranged types map to a configured firing point. Every other type returns
        /// emptyFiringPoint, the same instance on each call for this component.
        /// </summary>
        public FiringPoint GetFiringPoint()
        {
            switch (currentWeaponType)
            {
                case WeaponType.NAKED_RANGED : return nakedRangedFiringPoint;
                case WeaponType.GUNS : return gunFiringPoint;
                case WeaponType.WANDS : return wandFiringPoint;
            }

            return emptyFiringPoint;
        }
    }
}
