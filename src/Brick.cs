using UnityEngine;

public class Brick : MonoBehaviour
{
		bool isColliding;

		private void Awake ()
		{		
		
		}

		void OnCollisionEnter (Collision other)
		{	
				// Counts each brick once, even if several contacts arrive before Destroy takes
				// effect.
				if (isColliding)//если уже сталкивались
						return;

				
				isColliding = true;
				GM.instance.RemoveBrick (this);

		}

		// Update is called once per frame
		void Update ()
		{
		
		}
}
