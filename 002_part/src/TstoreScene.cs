/*
 * Draws an IMGUI test screen that starts an in-app purchase for the typed app and product IDs and
 * shows the fields of the store's JSON reply. The Purchase button hands TstoreCallBack and
 * TstoreCallBackError to AndroidTstore.Purchase, blanks the shown fields and blocks further
 * purchases until one of those callbacks runs. A reply is parsed by Deserialize into the string
 * fields. DisplayLabel reads those fields on every OnGUI pass, so results appear on the next
 * redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class TstoreScene : MonoBehaviour 
{
    /// <summary>
    /// Reply fields shown by DisplayLabel. Before the first purchase they are null, which string
    /// concatenation shows as empty text after the label prefix.
    /// </summary>
    private string api_version, identifier, method, code, txid, receipt, name, id;

    private string message = string.Empty;
    private string price = string.Empty;

    private string appId = "YOUR_APP_ID";
    private string pid = "YOUR_PRODUCT_ID";

    /// <summary>
    /// Vertical positions of the result labels. Index 6 and index 11 are never used, which leaves a
    /// gap between txid and name.
    /// </summary>
    private int[] layout_Y = { 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850};

    /// <summary>
    /// True while no purchase is pending. The Purchase button acts only when this is true and sets
    /// it false, and either callback sets it true again.
    /// </summary>
    private bool canPurchase = true;

    void Start()
    {
        Debug.Log("Tstore Unity Inapp Sample version 130613");
    }

    void OnGUI()
    {
        DisplayLabel();
        DisplayButton();
        DisplayTextField();
    }

    public void TstoreCallBack(string jsonString)
    {
        // Re-enables the Purchase button before parsing, so the screen stays usable even if
        // Deserialize throws on an unexpected reply.
        canPurchase = true;
        Debug.Log("(TstoreCallBack)" + jsonString);
        Deserialize(jsonString);
    }

    public void TstoreCallBackError(string jsonString)
    {
        // The error path only logs. The shown fields keep the blank values set by ResultToDefault
        // when Purchase was pressed.
        canPurchase = true;
        Debug.Log("(TstoreCallBackError)" + jsonString);
    }


    private void Deserialize(string jsonString)
    {
        // MiniJSON returns objects as Dictionary<string, object>, arrays as List<object> and whole
        // numbers as long, which is why the casts below use these types. A missing key or a value
        // of another type throws.
        Dictionary<string, object> dict = Json.Deserialize(jsonString) as Dictionary<string, object>;

        api_version = (string)dict["api_version"];
        Debug.Log("dict['api_version']: " + api_version);
        identifier = (string)dict["identifier"];
        Debug.Log("dict['identifier']: " + identifier);
        method = (string)dict["method"];
        Debug.Log("dict['method']: " + method);

        Dictionary<string, object> result = (Dictionary<string, object>)dict["result"];

        code = (string)result["code"];
        Debug.Log("result Json code : " + code);
        message = (string)result["message"];
        Debug.Log("result Json message : " + message);

        // txid, receipt and the product fields are read only when code is "0000". For any other
        // code they keep their previous values, which are blank after a Purchase press.
        if (code.Equals("0000"))
        {
            txid = (string)result["txid"];
            Debug.Log("result Json txid : " + txid);
            receipt = (string)result["receipt"];
            Debug.Log("result Json receipt : " + receipt);

            List<object> product = (List<object>)result["product"];

            // Only the first product is shown, and an empty product list throws here.
            Dictionary<string, object> productDictionary = (Dictionary<string, object>)product[0];

            name = (string)productDictionary["name"];
            Debug.Log("product Json name : " + productDictionary["name"]);
            id = (string)productDictionary["id"];
            Debug.Log("product Json id : " + id);
            long priceInt = (long)productDictionary["price"];
            Debug.Log("product Json priceInt : " + priceInt);
            // A price of 1000 parsed as long becomes the text "1000".
            price = priceInt.ToString();
            Debug.Log("product Json price : " + price);
        }

    }

    private void ResultToDefault()
    {
        // Fields are reset to empty strings rather than null, so every label shows just its prefix
        // until a reply arrives.
        api_version = identifier = method = code = message = string.Empty;
        txid = receipt = name = id = price = string.Empty;
    }

    private void DisplayLabel()
    {
        GUI.Label(new Rect(10, layout_Y[0], 480, 50), "api_version : " + api_version);
        GUI.Label(new Rect(10, layout_Y[1], 480, 50), "identifier : " + identifier);
        GUI.Label(new Rect(10, layout_Y[2], 480, 50), "method : " + method);
        GUI.Label(new Rect(10, layout_Y[3], 480, 50), "code : " + code);
        GUI.Label(new Rect(10, layout_Y[4], 480, 50), "message : " + message);
        GUI.Label(new Rect(10, layout_Y[5], 480, 50), "txid : " + txid);
        GUI.Label(new Rect(10, layout_Y[7], 480, 50), "name : " + name);
        GUI.Label(new Rect(10, layout_Y[8], 480, 50), "id : " + id);
        GUI.Label(new Rect(10, layout_Y[9], 480, 50), "price : " + price);
        GUI.Label(new Rect(10, layout_Y[10], 480, 50), "receipt : " + receipt);

        GUI.Label(new Rect(150, 10, 200, 100), "APP ID : " + appId);
        GUI.Label(new Rect(150, 100, 200, 100), "ITEM ID : " + pid);
    }

    private void DisplayButton()
    {
        if (GUI.Button(new Rect(10, 10, 100, 150), "Purchase"))
        {
            if(canPurchase) {
			canPurchase = false;            
			AndroidTstore.Purchase(appId, pid, string.Empty, "200000000_01000000000_0000000000", TstoreCallBack, TstoreCallBackError);
			ResultToDefault();
			}
        }

        if (GUI.Button(new Rect(10, 310, 100, 200), "Exit Tstore"))
        {
            AndroidTstore.Exit();
        }

        if (GUI.Button(new Rect(10, 610, 100, 200), "Exit App"))
        {
            Application.Quit();
        }
    }

    private void DisplayTextField()
    {
        // TextField returns the edited text on each pass, so assigning it back keeps typing, and
        // input is capped at 25 characters.
        appId = GUI.TextField(new Rect(20, 200, 200, 40), appId, 25);
        pid = GUI.TextField(new Rect(240, 200, 200, 40), pid, 25);
    }

}
