/*
 * Keeps one instance alive across scene loads, destroying later copies of this component. Start
 * creates the event handler and initializes StoreController with a ChilieStoreFront.
 */
using UnityEngine;
using Soomla;
using Soomla.Example;

namespace Soomla.Example
{
    public class StoreFrontChilieStart : MonoBehaviour
    {			
		private static ExampleEventHandler handler;
		
		private static StoreFrontChilieStart instance = null;
				
		void Awake() {
			if (instance == null) {
				instance = this;
				DontDestroyOnLoad(this.gameObject);
			} else {
				Destroy(this);
			}
		}
		
        void Start()
        {	
			handler = new ExampleEventHandler();	
			
			ChilieStoreFront storeFrontStart = new ChilieStoreFront();
			StoreController.Initialize (storeFrontStart);
        }
		
    }
}
