/*
 * Flies a shopped prop to its matching cart slot and hands it to the cart on arrival. Initialize
 * must run first to pick that target.
 */
using UnityEngine;

public class ShoppableItem: MonoBehaviour { 
	public Cart m_cart;

	GameObject m_cartItem;

	bool m_bMovingToCart = false;
	int m_cartIndex;

	public void Initialize(int cartIndex){
		m_cartItem = ConfigData.Get().m_cart.m_cartItems[cartIndex];
		m_cartIndex = cartIndex;

	}

	public void Shopped() {
        m_bMovingToCart = true;
        AudioMgr.Get().playItemShopped(gameObject);

		ConfigData.Get().m_cart.ShoppedItemGoingToCart(m_cartIndex);
    }

     //called when object arrive cart
    public void IntoTheCart() {
        m_bMovingToCart = false;
        gameObject.SetActive(false);

		ConfigData.Get().m_cart.ShoppedItemIntoCart(m_cartIndex,gameObject);
    }

	void Update() {
		if(m_bMovingToCart){

			// movement into the cart
			Vector3 v = m_cartItem.transform.position - transform.position;
			float distance = v.magnitude;
			// The prop moves at a constant 2.5 units per second and arrives once it is within 0.2
			// units.
			transform.position += v/distance * Time.deltaTime * 2.5f;

			if(distance < 0.2f){
				IntoTheCart();
			}

		}
    }
}
