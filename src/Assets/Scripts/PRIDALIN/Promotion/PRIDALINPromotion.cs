/*
 * Shows a promotional alert that slides in from above, takes its title, message, button labels and
 * colours from an AlertData, and slides back out. Show stores the data and calls SetUp. Only when
 * promotional input is currently disabled does it enable that input for this alert's camera,
 * activate the object and start AnimateToShow; ads are switched off in either case. Close and
 * Action depend on CanInteract, which each slide clears while it runs and sets again when it ends,
 * so taps during a slide do nothing. Closing disables promotional interaction, turns ads and the
 * banner back on, and lets AnimateToHide deactivate the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN.Ads;

namespace PRIDALIN.Promotion {
/// <summary>
/// Singleton alert: the first instance to run Awake becomes Instance, and any later copy destroys
/// its own GameObject.
/// </summary>
public class PRIDALINStartAlert : PRIDALINSingleton<PRIDALINStartAlert> {

    public TextMesh Title; //gameObject.name	"PRIDALINStartAlert_Title_Text"	UnityEngine.GameObject
    public TextMesh Message; //	gameObject.name	"PRIDALINStartAlert_Message"	UnityEngine.GameObject
    public TextMesh No; //  gameObject.name	"PRIDALINStartAlert_No_Btn"	UnityEngine.GameObject
    public TextMesh Yes; //gameObject.name	“PRIDALINStartAlert_Yes_Btn”	UnityEngine.GameObject
    public Renderer TitleRenderer;  //gameObject.name	“PRIDALINStartAlert_UpperPanel”	UnityEngine.GameObject
    public Renderer ButtonRenderer;  //gameObject.name	“PRIDALINStartAlert_No_Btn”	UnityEngine.GameObject
    public Renderer MainBGRenderer;  //gameObject.name	“PRIDALINStartAlert_BG”	UnityEngine.GameObject
    public float MaxMessageSize;
    public Transform CommonParent;
    public Camera ThisCamera;

    public static PRIDALINStartAlert Instance = null;
    public bool DataLoaded = false;
    /// <summary>
    /// False while either slide animation runs; Close and Action ignore taps until it is true
    /// again.
    /// </summary>
    private bool CanInteract = true;
    public PRIDALINPromotionElement AssignedElement = null;
    public AlertData alertdata = null;
    private bool isFirstTime = true;
    /// <summary>
    /// Runs in the editor when gizmos are drawn and fills unassigned references by walking the
    /// child hierarchy by name, so these exact child names must stay in the prefab.
    /// </summary>
    void OnDrawGizmos()
    {
        if (ThisCamera == null)
        {
           ThisCamera= transform.FindChild("Camera").GetComponent<Camera>();
        }
        if (CommonParent == null)
        {
            CommonParent = transform.FindChild("CommonParent");
        }
        // Only Title is tested, and the other six references are filled along with it, so they are
        // refreshed only while Title is unassigned.
        if (Title == null) {

            Title = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Title_Text").GetComponent<TextMesh>();
            Message = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Message").GetComponent<TextMesh>();
            No = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
            Yes = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_Yes_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
            TitleRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_UpperPanel").GetComponent<Renderer>();
            ButtonRenderer = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").GetComponent<Renderer>();
            MainBGRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_BG").GetComponent<Renderer>();
        }
    }
    
	// Use this for initialization
    void Awake()
    {

        //if there is no instance already
        if (Instance == null)
        {
            //make it this instance
            Instance = this;
        }
        else if (Instance != this) //there is already an instance, so we'll destroy this
        {
            Destroy(gameObject); //destroy this manager, as we are trying to create another instance of this object
        }
    }
    /// <summary>
    /// Hides the alert right after it is created and keeps it across scene loads, so only a later
    /// Show makes it visible; it is also reparented under the shared root.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
        DontDestroyOnLoad(gameObject);
        PRIDALINHandling.MakeChildOfPRIDALIN(transform);
    }
    IEnumerator AnimateToShow()
    {
        CanInteract = false;
        // The panel starts 35 units above its resting point and waits half a second before it
        // moves.
        Vector3 StartPoint =new Vector3( 0, 35f,-1.651632f);
        CommonParent.localPosition = StartPoint;
        yield return new WaitForSeconds(0.5f);
        float TimeStarted = Time.time;
        // For one second, each frame covers Time.deltaTime*20 of the remaining gap, an ease-out;
        // at 60 fps that is about a third per frame, so the panel settles well before the second
        // ends.
        while ((Time.time - TimeStarted) < 1f)
        {
            CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, new Vector3(0f, 0f, -1.651632f), Time.deltaTime * 20);
            yield return new WaitForEndOfFrame();
        }
        CanInteract = true;
    }
    public void Close()
    {
        // A tap that arrives during a slide is dropped rather than queued.
        if (CanInteract == true) {
            PRIDALINPromotion.Instance.DisablePromotionInteraction();
            PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(true);
            PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowBannerAd();
            StartCoroutine(AnimateToHide());
        }
      
    }
    public void Action()
    {
        if (CanInteract == true) {
            // Close runs first while CanInteract is still true and starts the hide; the URL then
            // comes from the alertdata stored by Show.
            Close();
            Debug.Log("Alert yes :" + alertdata.url);

            Application.OpenURL(alertdata.url);
        }
      
    }
    IEnumerator AnimateToHide()
    {
        CanInteract = false;
        // The timing uses real time since startup rather than Time.time, so the one-second loop is
        // measured in unscaled time.
        float TimeStarted = Time.realtimeSinceStartup;
        Vector3 StartPoint = new Vector3(0f, 0f, -1.651632f);
        // The panel leaves upward, 30 units above its resting point.
        Vector3 Target = new Vector3(0f, 30f, -1.651632f);
        CommonParent.localPosition = StartPoint;
        while ((Time.realtimeSinceStartup - TimeStarted) < 1f)
        {
            CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, Target, Time.deltaTime * 20);
            yield return new WaitForEndOfFrame();
        }
        CanInteract = true;
        // Once deactivated, the alert stays hidden until the next Show reactivates it.
        gameObject.SetActive(false);
    }
    public void SetUp(AlertData alertData)
    {
            // Title and the debug log read the alertdata field, which Show assigns just before
            // calling SetUp.
            Title.text = alertdata.gameName;
            No.text=alertData.buttonNoText;
            Yes.text=alertData.buttonYesText;

            No.name = "PRIDALINStartAlert_No_Btn";
            Yes.name = "PRIDALINStartAlert_Yes_Btn";

            Debug.Log("Alert message : " + alertdata.backGroundMessage);

            // Messages that are null or shorter than four characters get the default text; "Hi",
            // for example, falls back.
            if (alertData.backGroundMessage == null || alertData.backGroundMessage.Length < 4) {
            Message.text = "FREE for Limited Time!!\nDownload Now?";
            } else {
                try{
                // Adds a line break after every period, e.g. "Play now. Free." becomes "Play
                // now.\n Free.\n".
                Message.text = alertData.backGroundMessage.Replace(".", ".\n");
                }catch{
                Message.text = "FREE for Limited Time!!\nDownload Now?";
                }
            }


            try
            {
                Title.color = alertData.headerTextColor;
                Yes.color = No.color = alertData.buttonTextColor;
                // sharedMaterial changes the material asset itself, so every renderer using these
                // materials changes colour too.
                TitleRenderer.sharedMaterial.color = alertData.headerColor;
                ButtonRenderer.sharedMaterial.color = alertData.buttonColor;
                MainBGRenderer.sharedMaterial.color= alertData.backGroundColor;
                Message.color = alertData.backGroundTextColor;
               
            }
            catch (System.Exception ex)
            {
                print(ex.Message + "," + ex.StackTrace);
                Title.color = Yes.color = No.color = Color.white;
                TitleRenderer.sharedMaterial.color=new Color(0,0,1,1);
                ButtonRenderer.sharedMaterial.color=new Color(0, 0, 1, 1);
                MainBGRenderer.sharedMaterial.color=new Color(220f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            }
    }
    public void Show(AlertData alertData)
    {
        try
        {
        alertdata = alertData;
        SetUp(alertData);
        // If promotional input is already enabled, the alert is filled in but not shown, and ads
        // are still switched off below.
        if (PRIDALINPromotion.Instance.IsPromotionalInputDisabled == true) {
            PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
            gameObject.SetActive(true);
            StartCoroutine(AnimateToShow());
        }
        PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(false);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message + "," + ex.StackTrace);
            PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(true);
            PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowBannerAd();
        }
    }
    /// <summary>
    /// Word-wraps a TextMesh by rebuilding its text one word at a time and measuring the rendered
    /// width after each word; a word that pushes the width past TextMaxLength is moved to a new
    /// line, e.g. "Get this game" becomes "Get this \ngame", with the trailing space kept.
    /// </summary>
    public void SetText(TextMesh txtMesh,float TextMaxLength)
    {
        string[] words = txtMesh.text.Split(' ');
        string str = string.Empty;
        for(int i = 0; i < words.Length; i++)
        {
         string m =words[i].Trim();
         if( i==0){
         str=words[0];
         txtMesh.text = str;
             }
      if(i>0){
       str= str + " " + m;
         txtMesh.text = str;
          }
      // The bounds are the renderer's world-space box, so TextMaxLength is in world units and is
      // compared against the widest line.
      float zWidth =  txtMesh.GetComponent<Renderer>().bounds.size.x;
          if(zWidth > TextMaxLength)
            {
             str =  str.Substring(0, str.Length - m.Length);
             str = str + "\n" + m;
             txtMesh.text = str;
            }
        }

    }
    /// <summary>
    /// Expects "#RRGGBB" and drops the first character, e.g. "#FF8000" gives r=1, g=128/255, b=0
    /// with alpha 1 from Color.white; "#000" is handled first as black because it is too short for
    /// the six-digit path.
    /// </summary>
    Color HexToColor(string Hex)
    {
        Hex = Hex.Substring(1).ToUpper();
        if (Hex == "000") return new Color(0, 0, 0, 1);

        string red = Hex.Substring(0, 2);
        string green = Hex.Substring(2, 2);
        string blue = Hex.Substring(4, 2);
        Color _newColor = Color.white;
        _newColor.r = HexToInt(red) / 255f;
        _newColor.g = HexToInt(green) / 255f;
        _newColor.b = HexToInt(blue) / 255f;
        return _newColor;
    }

    /// <summary>
    /// Two hex digits become 0–255, e.g. "A0" gives 10*16+0 = 160.
    /// </summary>
    int HexToInt(string hex)
    {

        return HexDigitToInt(hex[0]) * 16 + HexDigitToInt(hex[1]);
    }

    int HexDigitToInt(char hexChar)
    {
        if (char.IsDigit(hexChar))
        {
            return int.Parse(hexChar.ToString());
        }
        else
        {
            // Letters map by character code, so 'A' (65) gives 10 and 'F' gives 15; this depends
            // on HexToColor upper-casing the input first.
            return hexChar + 10 - 65;
        }
    }

   
}
}
