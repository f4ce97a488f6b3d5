/*
 * Drives a test screen of immediate-mode GUI buttons, each calling one NorrodorKakao operation and
 * passing one of this class's handlers as its callback. Each handler prefixes the message it
 * receives and stores it in kakaoData, which OnGUI draws every frame, so the screen shows the
 * latest result. Awake initializes the plugin before Start builds the button grid and before any
 * button can be clicked. Because the plugin keeps a single shared callback, the handler of the
 * most recently pressed button receives the next event.
 */
using UnityEngine;

public class KakaoScene : MonoBehaviour {
	/// <summary>
	/// Pixel sizes and spacing from which Start derives the button grid.
	/// </summary>
	private int positionStartX = 20;
	private int positionStartY = 20;
	private int widthObj = 200;
	private int heightObj = 100;
	private int distanceObj = 20;
	/// <summary>
	/// Row tops; with the defaults they become 20, 40, 160, 280, 400, 520 and 640.
	/// </summary>
	private int[] layoutY = new int[7];
	private int[] layoutX = new int[3];
	private int heightLongLabel = 460;
	private string kakaoData = string.Empty;

	delegate void LoginCallBack(string message);

    /// <summary>
    /// Static, so it survives scene reloads; it stays false until the "Kakao Is Valid" button is
    /// pressed.
    /// </summary>
    private static bool isKakaoValid = false;

	void Awake()
	{
		Debug.Log("Awake Kakao Test v1.130229_1");
		// Runs in Awake so the plugin is set up before OnGUI can issue any call.
		NorrodorKakao.Init(true
			,"YOUR_KAKAO_CLIENT_ID"
			,"YOUR_KAKAO_CLIENT_SECRET"
			,"kakaoYOUR_KAKAO_CLIENT_ID://exec"
			,"test.kakao.auth.pref.key");
	}
	
	public void MyCustomLogin(string message)
	{
		kakaoData = "My Login : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomUnregist(string message)
	{
		kakaoData = "My Unregist : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomLogout(string message)
	{
		kakaoData = "My Logout : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodMyFriends(string message)
	{
		kakaoData = "MyFriends Info : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodMyInfo(string message)
	{
		kakaoData = "MyInfo : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodSendMesssage(string message)
	{
		kakaoData = "SendMesssage : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodSendLinkMesssage(string message)
	{
		kakaoData = "SendLinkMesssage : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodSendPayment(string message)
	{
		kakaoData = "SendPayment : "+message;
		Debug.Log(kakaoData);
	}
	
	public void MyCustomMethodPostStory(string message)
	{
		kakaoData = "MyCustomMethodPostStory : "+message;
		Debug.Log(kakaoData);
	}
	
	void Start () {
		Debug.Log("Start");
		layoutY[0] = positionStartY;
		// Row 1 adds only the gap because row 0 holds just a thin label; later rows add a button
		// height plus a gap, e.g. 40 + 100 + 20 = 160.
		layoutY[1] = layoutY[0] + distanceObj;
		layoutY[2] = layoutY[1] + heightObj + distanceObj;
		layoutY[3] = layoutY[2] + heightObj + distanceObj;
		layoutY[4] = layoutY[3] + heightObj + distanceObj;
		layoutY[5] = layoutY[4] + heightObj + distanceObj;
		layoutY[6] = layoutY[5] + heightObj + distanceObj;
		
		layoutX[0] = 20;
		// Columns are 20, then 20 + 200 + 20 = 240, then 240 + 200 + 20 = 460.
		layoutX[1] = positionStartX + widthObj + distanceObj;
		layoutX[2] = layoutX[1] + widthObj + distanceObj;
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame, so these labels always show the current field
		// values.
		GUI.Label(new Rect(layoutX[0],layoutY[0],widthObj,distanceObj),"isKakaoValid : "+isKakaoValid);
		GUI.Label(new Rect(layoutX[0],layoutY[5],heightLongLabel,190),"Data  : "+kakaoData);
		
		if (GUI.Button (new Rect (layoutX[0],layoutY[1], widthObj,heightObj), "Kako Login")) {
			Debug.Log("Button Click Kakao Login");
			NorrodorKakao.KakaoLogin(MyCustomLogin);
		}
		
		if (GUI.Button (new Rect (layoutX[1],layoutY[1], widthObj,heightObj), "Kakao Is Valid")) {
			// A synchronous call whose result is cached in the static field instead of being
			// queried every frame.
			isKakaoValid = NorrodorKakao.IsKakaoValid();
		}
		
		if (GUI.Button (new Rect (layoutX[0],layoutY[2], widthObj,heightObj), "Kakao My Info")) {
			NorrodorKakao.KakaoMyInfo(MyCustomMethodMyInfo);
		}
		
		if (GUI.Button (new Rect (layoutX[1],layoutY[2], widthObj,heightObj), "Kakao Friends Request")) {
			NorrodorKakao.KakaoFriends(MyCustomMethodMyFriends);
		}
		
		if (GUI.Button (new Rect (layoutX[0],layoutY[3], widthObj,heightObj), "Kakao unregister")) {
			NorrodorKakao.KakaoUnregist(MyCustomUnregist);
		}
		
		if (GUI.Button (new Rect (layoutX[1],layoutY[3], widthObj,heightObj), "Kakao Send Msg")) {
            NorrodorKakao.KakaoSendMsg("10000000000000001","hello test" , string.Empty, MyCustomMethodSendMesssage);
		}
		
		if (GUI.Button (new Rect (layoutX[0],layoutY[4], widthObj,heightObj), "Kakao Send Payment")) {
			// The integer 1000 is converted to the float price that the plugin expects.
			NorrodorKakao.KakaoSendPayment("google", 1000, "KRW", MyCustomMethodSendPayment);
		}
		
		if (GUI.Button (new Rect (layoutX[1],layoutY[4], widthObj,heightObj), "Kakao Send Link Msg")) {
			NorrodorKakao.KakaoSendLinkMsg("10000000000000001","It's link message" , "34" ,
			                             "http://images.example/image/sample.png",506,382,
			                             MyCustomMethodSendLinkMesssage);
		}
		
		if (GUI.Button (new Rect (layoutX[0],layoutY[5], widthObj,heightObj), "Kakao Logout")) {
			NorrodorKakao.KakaoLogout(MyCustomLogout);
		}
		
		if (GUI.Button (new Rect (layoutX[1],layoutY[5], widthObj,heightObj), "Kakao Posting")) {

            Texture2D datTexture = new Texture2D(100, 100, TextureFormat.ARGB32, false);
            // The texture created on the line above is destroyed and replaced here; an asset named IU must exist
            // in a Resources folder and be readable, otherwise datTexture is null or EncodeToPNG
            // fails.
            Destroy(datTexture);
            datTexture = Resources.Load("IU") as Texture2D;
			byte[] buffer = datTexture.EncodeToPNG();
			NorrodorKakao.KakaoPostingStory(string.Empty,buffer,MyCustomMethodPostStory);
			
		}

	}
}
