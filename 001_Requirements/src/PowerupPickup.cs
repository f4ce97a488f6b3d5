/*
 * Powerup collectable. For non-guest players it shows a profile picture on a child texture: a
 * random friend's cached or downloaded picture, or a random character texture. On contact with the
 * Player it passes itself to the player through OnPowerupPickup, destroys itself and spawns an
 * effect at its position.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PowerupPickup : MonoBehaviour
{
	/// <summary>
	/// The enum names double as texture names under UI/Textures; SetGMProfileImage picks one at
	/// random.
	/// </summary>
	public enum characterTexture
	{
		img_GM2002,
		img_GM2003,
		img_GM2004,
		img_GM2005,
		img_GM2009
	}

	public GameObject pickupParticleEffect;
	public int powerupDescriptionId;
	
	UITexture m_UserImage;
	FriendData displayFriend;
	
	readonly string[] gmIds = new string[] { "2005", "2002", "2003", "2004", "2009" };
	
    void Start( )
    {
		// Guest players get no profile image setup.
		if (MainController.instance.isGuestLogin) return;
		
		// The texture is expected at Plane009/UserImage; if either child is missing, Start returns
		// without setting an image.
		UnityEngine.Transform _plane = base.transform.FindChild("Plane009");
		if (_plane != null)
		{
			UnityEngine.Transform _userImage = _plane.FindChild("UserImage");
			if (_userImage != null)
			{
				UnityEngine.GameObject tempObj = _userImage.gameObject;
				
				if (tempObj != null)
				{
					// Uses the plane's layer so the image renders together with the plane.
					tempObj.layer = _plane.gameObject.layer;			
					m_UserImage = tempObj.GetComponent<UITexture>();
					
					SetProfileImage();
				}			
			}
		}		
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The effect is still spawned at this pickup's position, because Unity removes a
            // destroyed object only at the end of the frame.
            other.gameObject.SendMessage("OnPowerupPickup", this);
			DestroyObject(gameObject);
			
			if (pickupParticleEffect != null)
			{
				GameObject pickupEffect = MainGame.instance.InstantiateEffectGameObject(pickupParticleEffect);
				pickupEffect.transform.position = transform.position;
			}
        }
    }
	
	void SetGMProfileImage()
	{
		Array values = System.Enum.GetValues(typeof(characterTexture));
		// The int overload of Random.Range excludes the upper bound, so with five names the index
		// runs from 0 to 4.
		int index = UnityEngine.Random.Range(0, values.Length);
		
		string temp = values.GetValue(index).ToString();
		m_UserImage.mainTexture = Resources.Load("UI/Textures/" + temp) as Texture;
	}
		
	void SetProfileImage()
	{
		// A missing friend, or a friend who is the player, gets a random character texture; a
		// friend with no cached picture and no URL leaves the texture as it is.
		displayFriend = DataManager.Inst.PlayerData.GetRandomFriend();
		
		if (displayFriend != null)
		{	
			if (displayFriend.ID != DataManager.Inst.PlayerData.ID)
			{
				if (displayFriend.Picture == null)
				{
					// Let's download it then!					
					if(displayFriend.PictureUrl == null || displayFriend.PictureUrl.Length == 0) 
						return;
	 						
					StartCoroutine(LoadProfileImage());			
				}
				else
				{
					if (m_UserImage.mainTexture != displayFriend.Picture)
					{
						m_UserImage.mainTexture = displayFriend.Picture;
					}
				}
			}
			else
			{
				SetGMProfileImage();
			}
		}
		else
		{
			SetGMProfileImage();
		}	
	}
	
	IEnumerator LoadProfileImage() {
		// Wait for the download to finish and then set the texture on the object. 
		WWW www = new WWW(displayFriend.PictureUrl);
		
		yield return www;
		
		// The texture is set only after a download without error; the request is disposed either
		// way.
		if (www.isDone && www.error == null)
		{
			displayFriend.LoadProfileImage(m_UserImage, www, false);
		}
		www.Dispose();
	}
}
