/*
 * Changes a pickup's look by choosing, from a material list set in the Inspector, the material
 * whose name matches the power type's enum name; with no match, the current material stays.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : MonoBehaviour
{

		private PowerType pType;
		private MeshRenderer mRenderer;
		public List<Material> mList;
	
		void Awake ()
		{
				mRenderer = GetComponent<MeshRenderer> ();
		}
//меняем материал бонуса
		public void SwitchPowerType (PowerType pType)
		{
				Material material = mList.Find (a => a.name == pType.ToString ());
				if (material != null) {
						mRenderer.material = material;
				}
		}
	
}
