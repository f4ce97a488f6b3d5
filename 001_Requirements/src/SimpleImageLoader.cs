/*
 * On Start, downloads the image at m_Url and puts it on this object's UITexture. It then calls the
 * end callback once, whether the load succeeded or not, and removes this component.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// WWW(Unitiy 제공 서브 루틴 클래스)로 이미지 텍스쳐를 받아와 UITexture로 처리 하는 클래스 
/// </summary>
[AddComponentMenu("Project/ETC/SimpleLogic/SimpleImageLoader")]
public class SimpleImageLoader : MonoBehaviour 
{
    public string              m_Url = null;

    private UITexture       m_NoticeImage = null;

    public delegate void ImageLoadEndDelegate();
    private ImageLoadEndDelegate m_ImageLoadEndCallBack = null;

	void Start()
	{
	    // A UITexture on the same object is required, or the texture assignment throws.
	    m_NoticeImage = gameObject.GetComponent<UITexture>();
		StartCoroutine(LoadNoticeImage());
	}

	public void SetDelegate(ImageLoadEndDelegate dele)
	{
		m_ImageLoadEndCallBack = dele;
	}
	
	public void AddDelegate(ImageLoadEndDelegate dele)
	{
		m_ImageLoadEndCallBack += dele;
	}

    private IEnumerator LoadNoticeImage()
    {
        WWW www = new WWW (m_Url);
        
        yield return www;

        // On an error the texture stays unchanged, but the callback still runs.
        if ( www.isDone && www.error == null ) 
        {
            Debug.Log("m_Url :"+ m_Url);
            m_NoticeImage.mainTexture = www.texture;
        }
        www.Dispose();
		
		// The delegate has to be set before the download ends; it is cleared after the call so it
		// can never run twice.
		if(m_ImageLoadEndCallBack != null)
		{
			m_ImageLoadEndCallBack();
            m_ImageLoadEndCallBack = null;
		}

		Destroy(this);
    }
}
