/*
 * Drives a title screen that slides between a title view, a helicopter picker, a settings panel
 * and two pages of level buttons, all by tweening scene objects that are found by name. Start lays
 * out the screen edges, restores level stars and the saved control type from PlayerPrefs, and
 * copies them into the shared DontDestroy store. Update reads one mouse button as both swipe and
 * tap: oldx is set on press, horizontal drags past 50 pixels page the menu, and a release within
 * 10 pixels becomes a tap on the nearest "Selector"-tagged object. The state field gates which
 * taps count, and the overlay alpha blocks input while a fade runs.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class menu : MonoBehaviour
{
    /// <summary>
    /// Screen phase: 0 is the title view, 1 is after the helicopter picker opened (level buttons
    /// accepted), 2 is while the fade into the game runs.
    /// </summary>
    private int state;
    /// <summary>
    /// World-space point of the last held touch; it stays zero until the first press, which the tap
    /// code checks for.
    /// </summary>
    private Vector3 ray;
    /// <summary>
    /// Screen x of the last press, the reference for both swipe thresholds and the tap test.
    /// </summary>
    private float oldx;
    public AudioSource click_sound;
    /// <summary>
    /// Shared store found in Start; Update and DoTest read and write it, so Start must run before
    /// either.
    /// </summary>
    private DontDestroy GlobalStore;
    /// <summary>
    /// Full-screen fade object; swipes and the title tap are ignored unless its alpha is exactly 0.
    /// </summary>
    private GameObject overlay;
    /// <summary>
    /// Set once the second helicopter is unlocked, so the unlock visuals are applied only once and
    /// select_h2 picks that helicopter instead of asking for a purchase.
    /// </summary>
    private bool heliunlocked;
    /// <summary>
    /// While 0, Update handles swipes and taps; once set to 1 by the locked-level error, the next
    /// press quits the application and no menu input is handled.
    /// </summary>
    private int security = 0;
    //==============================================================
    public virtual void Start()
    {
        // The overlay starts visible and fades to alpha 0 over one second, so input stays blocked
        // until the fade ends.
        overlay = GameObject.Find("overlay");
        overlay.renderer.enabled = true;
        iTween.FadeTo(overlay, 0, 1);
        Vector3 vector;
        vector = GameObject.Find("corner").transform.position;
        float single;
        // Positions are built from the world x of the right screen edge. Example: with an edge of
        // 16, corner goes to 16, rate_app to -10.5, props_s to 10.5, and back1's x scale becomes
        // 6.4.
        single = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x;
        vector.x = single;
        GameObject.Find("corner").transform.position = vector;
        Vector3 vector1;
        vector1 = GameObject.Find("rate_app").transform.position;
        float single1;
        single1 = -Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x + 5.5f;
        vector1.x = single1;
        GameObject.Find("rate_app").transform.position = vector1;
        Vector3 vector2;
        vector2 = GameObject.Find("props_s").transform.position;
        float single2;
        single2 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x - 5.5f;
        vector2.x = single2;
        GameObject.Find("props_s").transform.position = vector2;
        Vector3 vector3;
        vector3 = GameObject.Find("back1").transform.localScale;
        float single3;
        single3 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x / 2.5f;
        vector3.x = single3;
        GameObject.Find("back1").transform.localScale = vector3;
        // The store object must exist in the scene, or every later GlobalStore access fails.
        GlobalStore = (DontDestroy)GameObject.Find("GlobalStore").GetComponent(typeof(DontDestroy));
        GlobalStore.played_levels = PlayerPrefs.GetInt("played_levels");
        // Clamping to max_levels - 1 keeps the "next level" button at played_levels + 1 within the
        // level count. Example: max_levels 20 and a saved 25 give 19, so buttons 1 to 19 show
        // scores and button 20 opens as next.
        if (GlobalStore.played_levels >= GlobalStore.max_levels)
        {
                GlobalStore.played_levels = GlobalStore.max_levels - 1;
        }
        // Each played level loses its red lock glow and gets stars from its saved score. Scores
        // between 0 and 0.5 give one star, from 0.5 up to 1 give two, exactly 1 gives three, and 0
        // gives none.
        for (int i = 1; i <= GlobalStore.played_levels; i++)
        {
                GameObject po = GameObject.Find("but_lev_" + i);
                float score = PlayerPrefs.GetFloat("level_score_"+i);
                FindChild(po, "glow_red").renderer.enabled = false;
                FindChild(po, "number").renderer.material.color = Color.white;
                if (score < 0.5f && score > 0)
                {
                    FindChild(po, "star_glow_1").renderer.enabled = true;
                }
                if (score < 1f && score >= 0.5f)
                {
                    FindChild(po, "star_glow_1").renderer.enabled = true;
                    FindChild(po, "star_glow_2").renderer.enabled = true;
                }
                if (score == 1)
                {
                    FindChild(po, "star_glow_1").renderer.enabled = true;
                    FindChild(po, "star_glow_2").renderer.enabled = true;
                    FindChild(po, "star_glow_3").renderer.enabled = true;
                }
        }
        // Also unlocks the first unplayed level; with no saved progress this is but_lev_1.
        GameObject o = GameObject.Find("but_lev_" + (GlobalStore.played_levels + 1));
        FindChild(o, "glow_red").renderer.enabled = false;
        FindChild(o, "number").renderer.material.color = Color.white;
        GameObject.Find("control_gyro").renderer.material.color = Color.black;
        GameObject.Find("control_keys").renderer.material.color = Color.black;
        GameObject.Find("control_joystik").renderer.material.color = Color.black;
        // All three labels are set black first, and one matching branch turns its label white. An
        // empty saved value counts as "accel", and any other unknown string leaves every label
        // black and GlobalStore.control_type untouched.
        if (PlayerPrefs.GetString("control_type") == "keys")
        {
            GameObject.Find("glow_accel").renderer.enabled = false;
            GameObject.Find("glow_joy").renderer.enabled = false;
            GameObject.Find("glow_keys").renderer.enabled = true;
            GameObject.Find("control_keys").renderer.material.color = Color.white;
            GlobalStore.control_type = "keys";
        }
        if (PlayerPrefs.GetString("control_type") == "accel" || PlayerPrefs.GetString("control_type") == string.Empty)
        {
            GameObject.Find("glow_accel").renderer.enabled = true;
            GameObject.Find("glow_keys").renderer.enabled = false;
            GameObject.Find("glow_joy").renderer.enabled = false;
            GameObject.Find("control_gyro").renderer.material.color = Color.white;
        
            GlobalStore.control_type = "accel";
        }
        if (PlayerPrefs.GetString("control_type") == "joy")
        {
            GameObject.Find("glow_accel").renderer.enabled = false;
            GameObject.Find("glow_keys").renderer.enabled = false;
            GameObject.Find("glow_joy").renderer.enabled = true;
            GameObject.Find("control_joystik").renderer.material.color = Color.white;

            GlobalStore.control_type = "joy";
        }
    }
    //==============================================================
    public virtual void Update()
    {
        // The touch point is recorded every frame the button is held, so on release ray holds the
        // last held position.
        if (Input.GetMouseButton(0))
        {
            ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // Recomputed every frame, so a purchase that writes "levels" = 1 takes effect without
        // reloading the scene.
        GlobalStore.levelsunlocked = ((PlayerPrefs.GetInt("levels") != 1)? 0 : 1) != 0;
        // Applies the unlocked look to select_h2 once, when the saved "max_heli" flag first reads
        // 1.
        if (PlayerPrefs.GetInt("max_heli") == 1 && heliunlocked == false)
        {
            FindChild(GameObject.Find("select_h2"), "glow_red").renderer.enabled = false;
            FindChild(GameObject.Find("select_h2"), "glow").renderer.enabled = true;
            FindChild(GameObject.Find("select_h2"), "unlockheli").renderer.enabled = false;
            heliunlocked = true;
            GlobalStore.max_heli = 1;
        }
        // The press both resets the swipe origin and, after the locked-level error, quits the
        // application.
        if (Input.GetMouseButtonDown(0))
        {
            if (security == 1)
            {
                Application.Quit();
            }
            oldx = Input.mousePosition.x;
        }
        GameObject selected;
        TextMesh textMesh;
        if(security == 0)
        {
        if (Input.GetMouseButton(0))
        {
            // Swipe right, more than 50 pixels past the press point. Each check runs every frame
            // while held, so the tweens are restarted each frame until the button is released or
            // the alpha check fails.
            if (!(Input.mousePosition.x - oldx <= 50))
            {
            if (overlay.renderer.material.color.a == 0)
            {
            if (!(transform.position.x < -132))
            {
                state = 0;
                iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 1, "easetype", "easeInOutQuad"));
                iTween.MoveTo(GameObject.Find("logo"), iTween.Hash("y", 8.983036f, "time", 1, "easetype", "easeInOutQuad", "islocal", true));
                iTween.MoveTo(GameObject.Find("touch"), iTween.Hash("y", -6.454659f, "time", 1, "easetype", "easeInOutQuad", "islocal", true));
                iTween.MoveTo(GameObject.Find("copyright"), iTween.Hash("y", -27.90076f, "time", 1, "easetype", "easeInOutQuad", "islocal", true));
                if (transform.position.x == -132)
                {
                    iTween.MoveTo(GameObject.Find("pages"), iTween.Hash("y", -8, "time", 1, "easetype", "easeInOutQuad"));
                }
                // A helicopter picker shown at x 0 slides back off to the right at 132.
                if (GameObject.Find("SelectHelicopter").transform.position.x == 0)
                {
                    iTween.MoveTo(GameObject.Find("SelectHelicopter"), iTween.Hash("x", 132, "time", 1, "easetype", "easeInOutQuad"));
                }
            }
            // From the second level page (-264) a right swipe goes back one page to -132 and moves
            // the dot highlight.
            if (transform.position.x == -264)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                GameObject.Find("point1g").renderer.enabled = true;
                GameObject.Find("point2g").renderer.enabled = false;
            }
            }
            }
        }
        if (Input.GetMouseButton(0))
        {
            // Swipe left, more than 50 pixels, only moves from the first level page (-132) to the
            // second (-264).
            if (!(Input.mousePosition.x - oldx >= -50))
            {
            if (overlay.renderer.material.color.a == 0)
            {
            if (transform.position.x == -132)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", -264, "time", 1, "easetype", "easeInOutQuad"));
                GameObject.Find("point1g").renderer.enabled = false;
                GameObject.Find("point2g").renderer.enabled = true;
            }
            }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A release counts as a tap only if the pointer moved less than 10 pixels horizontally
            // since the press.
            if (!(Mathf.Abs(oldx - Input.mousePosition.x) >= 10))
            {
            // The nearest tagged object is chosen before the distance test. If it is 10 or more
            // world units away, the tap falls to the empty-space branch below.
            selected = GetNearestTaggedObject("Selector", ray);
            if (ray.x != 0)
            {
            if (!(Vector3.Distance(ray, selected.transform.position) >= 10))
            {
            if (selected.name == "rate_app")
            {
                    click_sound.Play();
                    // Opens a different store link for the lite build than for the full build.
                    if (!GlobalStore.isLite)
                    {
                        Application.OpenURL("market://details?id=com.ralrizo.flycargo");
                    }
                    if (GlobalStore.isLite)
                    {
                        Application.OpenURL("market://details?id=com.ralrizo.flycargolt");
                    }
            }
            else
            {
                if (selected.name == "corner")
                {
                    click_sound.Play();
                    // In the lite build, with neither levels nor helicopter unlocked,
                    // AppFlood.ShowFullScreen runs first and quitting is delayed one second via
                    // Invoke. Otherwise the application quits at once.
                    if (GlobalStore.isLite)
                    {

                        if (GlobalStore.levelsunlocked == false && GlobalStore.max_heli == 0)
                        {
                            AppFlood.ShowFullScreen();
                            Invoke("AppQuit", 1);
                        }
                        else
                        {
                            AppQuit();
                        }
                    }
                    else
                    {

                        AppQuit();
                    }


                }
                else
                {
                    // Opens the settings panel: title items move further off screen, a visible
                    // helicopter picker slides left, and Properties slides to x 0.
                    if (selected.name == "props_s")
                    {
                        click_sound.Play();
                        iTween.MoveTo(GameObject.Find("logo"), iTween.Hash("y", 18.55453f, "time", 1, "easetype", "easeInOutQuad"));
                        iTween.MoveTo(GameObject.Find("touch"), iTween.Hash("y", -34.40955f, "time", 1, "easetype", "easeInOutQuad"));
                        iTween.MoveTo(GameObject.Find("copyright"), iTween.Hash("y", -39.59958f, "time", 1, "easetype", "easeInOutQuad"));
                        if (GameObject.Find("SelectHelicopter").transform.position.x == 0)
                        {
                            iTween.MoveTo(GameObject.Find("SelectHelicopter"), iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                        }
                        iTween.MoveTo(GameObject.Find("Properties"), iTween.Hash("x", 0, "time", 1, "easetype", "easeInOutQuad"));
                    }
                    else
                    {

                        // Each of the three control buttons saves its type to both GlobalStore and
                        // PlayerPrefs. It returns to the title layout with state 0, updates the
                        // glow and label colours, and sends Properties back out to x 100.
                        if (selected.name == "control_gyro")
                        {
                            click_sound.Play();
                            state = 0;
                            GlobalStore.control_type = "accel";
                            iTween.MoveTo(GameObject.Find("logo"), iTween.Hash("y", 8.983036f, "time", 1, "easetype", "easeInOutQuad"));
                            iTween.MoveTo(GameObject.Find("touch"), iTween.Hash("y", -6.454659f, "time", 1, "easetype", "easeInOutQuad"));
                            iTween.MoveTo(GameObject.Find("copyright"), iTween.Hash("y", -27.90076f, "time", 1, "easetype", "easeInOutQuad"));
                            GameObject.Find("glow_accel").renderer.enabled = true;
                            GameObject.Find("glow_keys").renderer.enabled = false;
                            GameObject.Find("glow_joy").renderer.enabled = false;
                            GameObject.Find("control_gyro").renderer.material.color = Color.white;
                            GameObject.Find("control_keys").renderer.material.color = Color.black;
                            GameObject.Find("control_joystik").renderer.material.color = Color.black;
                            iTween.MoveTo(GameObject.Find("Properties"), iTween.Hash("x", 100, "time", 1, "easetype", "easeInOutQuad"));
                            PlayerPrefs.SetString("control_type", "accel");
                            PlayerPrefs.Save();
                        }
                        else
                        {
                            if (selected.name == "control_keys")
                            {
                                click_sound.Play();
                                state = 0;
                                GlobalStore.control_type = "keys";
                                iTween.MoveTo(GameObject.Find("logo"), iTween.Hash("y", 8.983036f, "time", 1, "easetype", "easeInOutQuad"));
                                iTween.MoveTo(GameObject.Find("touch"), iTween.Hash("y", -6.454659f, "time", 1, "easetype", "easeInOutQuad"));
                                iTween.MoveTo(GameObject.Find("copyright"), iTween.Hash("y", -27.90076f, "time", 1, "easetype", "easeInOutQuad"));
                                GameObject.Find("glow_accel").renderer.enabled = false;
                                GameObject.Find("glow_keys").renderer.enabled = true;
                                GameObject.Find("glow_joy").renderer.enabled = false;
                                GameObject.Find("control_gyro").renderer.material.color = Color.black;
                                GameObject.Find("control_keys").renderer.material.color = Color.white;
                                GameObject.Find("control_joystik").renderer.material.color = Color.black;
                                iTween.MoveTo(GameObject.Find("Properties"), iTween.Hash("x", 100, "time", 1, "easetype", "easeInOutQuad"));
                                PlayerPrefs.SetString("control_type", "keys");
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                if (selected.name == "control_joystik")
                                {
                                    click_sound.Play();
                                    state = 0;
                                    GlobalStore.control_type = "joy";
                                    iTween.MoveTo(GameObject.Find("logo"), iTween.Hash("y", 8.983036f, "time", 1, "easetype", "easeInOutQuad"));
                                    iTween.MoveTo(GameObject.Find("touch"), iTween.Hash("y", -6.454659f, "time", 1, "easetype", "easeInOutQuad"));
                                    iTween.MoveTo(GameObject.Find("copyright"), iTween.Hash("y", -27.90076f, "time", 1, "easetype", "easeInOutQuad"));
                                    GameObject.Find("glow_accel").renderer.enabled = false;
                                    GameObject.Find("glow_keys").renderer.enabled = false;
                                    GameObject.Find("glow_joy").renderer.enabled = true;
                                    GameObject.Find("control_gyro").renderer.material.color = Color.black;
                                    GameObject.Find("control_keys").renderer.material.color = Color.black;
                                    GameObject.Find("control_joystik").renderer.material.color = Color.white;
                                    iTween.MoveTo(GameObject.Find("Properties"), iTween.Hash("x", 100, "time", 1, "easetype", "easeInOutQuad"));
                                    PlayerPrefs.SetString("control_type", "joy");
                                    PlayerPrefs.Save();
                                }
                                else
                                {
                                    // Picking a helicopter moves the menu and picker to -132 and
                                    // raises the page dots to show the level page. State stays 1,
                                    // so level taps are accepted.
                                    if (selected.name == "select_h1")
                                    {
                                        click_sound.Play();
                                        iTween.MoveTo(gameObject, iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                                        iTween.MoveTo(GameObject.Find("SelectHelicopter"), iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                                        iTween.MoveTo(GameObject.Find("pages"), iTween.Hash("y", 0, "time", 1, "easetype", "easeInOutQuad"));
                                        GlobalStore.current_heli = 0;
                                    }
                                    else
                                    {
                                        if (selected.name == "select_h2" && heliunlocked == true)
                                        {
                                            click_sound.Play();
                                            iTween.MoveTo(gameObject, iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                                            iTween.MoveTo(GameObject.Find("SelectHelicopter"), iTween.Hash("x", -132, "time", 1, "easetype", "easeInOutQuad"));
                                            iTween.MoveTo(GameObject.Find("pages"), iTween.Hash("y", 0, "time", 1, "easetype", "easeInOutQuad"));
                                            GlobalStore.current_heli = 1;
                                        }
                                        else
                                        {
                                            // A locked second helicopter requests a purchase
                                            // through IABAndroid, with a separate product for the
                                            // lite build.
                                            if (selected.name == "select_h2" && heliunlocked == false)
                                            {
                                                click_sound.Play();
                                                if (!GlobalStore.isLite)
                                                {
                                                    IABAndroid.purchaseProduct("com.ralrizo.flycargo_h1");

                                                }
                                                if (GlobalStore.isLite)
                                                {
                                                    IABAndroid.purchaseProduct("com.ralrizo.flycargo_h1_lt");
                                                }
                                            }
                                            else
                                            {
                                                // Any other selector is treated as a level button.
                                                // Its child TextMesh text is parsed as the level
                                                // number and stored before the name, state and lock
                                                // checks run.
                                                textMesh = (TextMesh)selected.GetComponentInChildren(typeof(TextMesh));
                                                GlobalStore.current_level = int.Parse(textMesh.text);
                                                // Accepted only in state 1 and only for buttons
                                                // whose red lock glow Start turned off, so played
                                                // levels and the next one can start.
                                                if (selected.name.Substring(0, 7) == "but_lev" && state == 1 && !FindChild(selected, "glow_red").renderer.enabled)
                                                {
                                                    // Levels 10 and above need "levels" unlocked.
                                                    // Otherwise the lite build asks for a purchase, and
                                                    // the full build shows the error objects and sets
                                                    // security so the next press quits.
                                                    if (GlobalStore.current_level >= 10 && GlobalStore.levelsunlocked == false)
                                                    {
                                                        if (GlobalStore.isLite)
                                                        {

                                                            IABAndroid.purchaseProduct("com.ralrizo.flycargo_levels");
                                                        }
                                                        if (!GlobalStore.isLite)
                                                        {

                                                            GameObject.Find("error").renderer.enabled = true;
                                                            GameObject.Find("errov").renderer.enabled = true;
                                                            security = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // State 2 blocks further level taps, and the overlay
                                                        // fades to opaque over 0.5 seconds. DoTest is
                                                        // scheduled at 0.7 seconds so the scene loads after
                                                        // the fade is done.
                                                        state = 2;
                                                        iTween.FadeTo(overlay, 1, 0.5f);
                                                        click_sound.Play();
                                                        Invoke("DoTest", 0.7f);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            }
            else
            {
                // A tap on empty space on the title, once the fade is done, plays the exit
                // animations and opens the helicopter picker.
                if (state == 0)
                {
                    if (overlay.renderer.material.color.a == 0)
                    {
                            click_sound.Play();
                            GameObject.Find("logo").animation.Play("logo2heli");
                            GameObject.Find("touch").animation.Play("touch2heli");
                            GameObject.Find("copyright").animation.Play("copyright_out");
                            // The picker is snapped to x 132 before tweening to 0, so it always
                            // slides in from the right whatever position it was left at.
                            int pos = 132;
                            Vector3 vector = GameObject.Find("SelectHelicopter").transform.position;
                            float single = pos;
                            vector.x = single;
                            GameObject.Find("SelectHelicopter").transform.position = vector;
                            iTween.MoveTo(GameObject.Find("SelectHelicopter"), iTween.Hash("x", 0, "time", 1, "easetype", "easeInOutQuad"));
                            state = 1;
                    }
                }
            }
            }
            }
        }
        }
    }
    //==============================================================
    public virtual void DoTest()
    {
        // In the lite build, AppFlood.ShowFullScreen runs before loading only if neither levels
        // nor the second helicopter are unlocked.
        if (GlobalStore.isLite && GlobalStore.levelsunlocked == false && heliunlocked == false)
        {
            AppFlood.ShowFullScreen();
        }
        // GlobalStore carries current_level, current_heli and control_type into the "Game" scene.
        Application.LoadLevel("Game");
    }
    //==============================================================
    public virtual void AppQuit()
    {
        Application.Quit();
    }
    //==============================================================
    public virtual GameObject GetNearestTaggedObject(object searchTag, Vector3 pos)
    {
        // Starting at infinity lets the first tagged object always win the first comparison.
        float NearestDistance = float.PositiveInfinity;
        // A non-string tag is converted to string through Boo's RuntimeServices.Coerce.
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag(((searchTag as string) != null)? (string)searchTag : (string)RuntimeServices.Coerce(searchTag, typeof(string)));
        GameObject nearestObject = null;
        GameObject[] array = gameObjectsWithTag;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject gameObject = array[i];
            Vector3 _position = gameObject.transform.position;
            // Squared distance keeps the same ordering as true distance without a square root. The
            // strict comparison keeps the earlier object on ties, and the method returns null when
            // nothing has the tag.
            float distance = (_position - pos).sqrMagnitude;
            if (!(distance >= NearestDistance))
            {
                nearestObject = gameObject;
                NearestDistance = distance;
            }
        }
        return nearestObject;
    }
    //============================================
    public static GameObject FindChild(GameObject parent, string name)
    {
        // A parent whose own name matches is returned directly.
        if (parent.name == name)
        {
            return parent;
        }
        else
        {
            // Unity's GetComponentsInChildren includes the parent and all descendants but by
            // default skips inactive objects, so hidden children are not found.
            Component[] components = parent.GetComponentsInChildren(typeof(Transform));

            Component[] array = components;
            for (int i = 0; i < array.Length; i++)
            {
                Component c = array[i];
                // The first match in hierarchy order wins when several descendants share a name.
                if (((Transform)c).name == name)
                {
                    return ((Transform)c).gameObject;
                }
            }
            // Returns null when no match exists. Callers here use the result at once, so every
            // named child must be present.
            return null;
        }
    }
    //==============================================================
    public virtual void Main()
    {
    }
}
