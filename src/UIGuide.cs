/*
 * Drives the on-screen tutorial overlay: Awake resolves each child widget by its path under this
 * transform, and dealGuideAttrLayout turns one GuideAttr row into visible pieces. Each call first
 * hides the overlay through InitUI, then turns on the dialog box, reminder, grey or black mask,
 * one of three blue backgrounds and the pointing finger as the row's fields ask.
 * MatchUIGuideContent converts a target given as a screen offset, a 3D object name or a UI path
 * into a box position beside that target. ShowRemind shows a notice or a timed speech box and
 * keeps the timer's coroutine handle in Routine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGuide : UIBase {

    public GameObject fingerObject;

    /// <summary>
    /// the gray background object
    /// </summary>
    public GameObject bgObject;

    /// <summary>
    /// the content object
    /// </summary>
    public GameObject contentObject;

    /// <summary>
    /// the tip dialog object
    /// </summary>
    public GameObject tipObject;

    /// <summary>
    /// the arrow for tip dialog object
    /// </summary>
    public GameObject arrowObject;

    /// <summary>
    /// the label for content
    /// </summary>
    public UILabel contentLabel;

    /// <summary>
    /// the label for tip dialog
    /// </summary>
    public UILabel tipLabel;

    /// <summary>
    /// the man head icon
    /// </summary>
    public GameObject manHead;

    /// <summary>
    /// the woman head icon
    /// </summary>
    public GameObject womanHead;

    /// <summary>
    /// the notice object
    /// </summary>
    public GameObject noticeObject;

    /// <summary>
    /// the article for notice object
    /// </summary>
    public UILabel noticeLabel;


    //箭头向上动画
    public GameObject move;

    //蓝色背景
    public GameObject[] bluebgs;

    //开火动画
    public GameObject fire;

    public GameObject kuangObject;

    public GameObject line;

    public GameObject blackObject;

    public GameObject fingersClick;

    /// <summary>
    /// Handle of the running auto-hide timer from ShowRemind, kept so a later reminder can stop it.
    /// </summary>
    Coroutine Routine;

    void Awake() {

        base.Awake();

        InitComponent();
    }

    private void InitComponent() {

        UIPanel panel = GetComponent<UIPanel>();
        // Depth 1000 draws this panel above panels with a lower depth, so the overlay covers the
        // game UI.
        panel.depth = 1000;

        fingerObject = UIHelper.Child(transform, "fingers").gameObject;

        bgObject = UIHelper.Child(transform, "bg").gameObject;

        contentObject = UIHelper.Child(transform, "content").gameObject;

        tipObject = UIHelper.Child(transform, "tip").gameObject;

        arrowObject = UIHelper.Child(tipObject.transform, "arrow").gameObject;

        manHead = UIHelper.Child(contentObject.transform, "man_head").gameObject;

        womanHead = UIHelper.Child(contentObject.transform, "woman_head").gameObject;

        contentLabel = UIHelper.Child(contentObject.transform, "content_label").gameObject.GetComponent<UILabel>();

        tipLabel = UIHelper.Child(tipObject.transform, "tiplabel").gameObject.GetComponent<UILabel>();

        UIEventListener.Get(bgObject).onClick = click;

        //--初始化公告
        noticeObject = UIHelper.Child(transform, "notice").gameObject;

        noticeLabel = UIHelper.Child(noticeObject.transform, "noticebg/Label").gameObject.GetComponent<UILabel>();

        move = UIHelper.Child(transform, "ef_xiangshang").gameObject;

        fire = UIHelper.Child(transform, "ef_dianji_kaihuo").gameObject;

        kuangObject = UIHelper.Child(transform, "Kuang").gameObject;

        line = UIHelper.Child(transform, "line").gameObject;

        bluebgs = new GameObject[3];

        for (int i = 0; i < bluebgs.Length; i++) {

            // Children are named efui_pingmushansuo1 to efui_pingmushansuo3, matching blueBgType
            // values 1 to 3.
            bluebgs[i] = UIHelper.Child(transform, "efui_pingmushansuo" + (i + 1)).gameObject;
        }


        blackObject = UIHelper.Child(transform, "blackbg").gameObject;

        //指引手指点击特效
        fingersClick = UIHelper.Child(transform, "fingersClick").gameObject;

    }

    private void click(GameObject go) {
    
    }

    /// <summary>
    /// Dealing the guide attr layout.
    /// </summary>
    /// <param name="attr">Attr.</param>
    public void dealGuideAttrLayout(GuideAttr attr) {

        // InitUI also deactivates the whole panel, so each step starts with everything hidden
        // before the next line shows the panel again.
        InitUI();

        gameObject.SetActive(true);

        //声明内容类型
        int contentType = attr.guideContentType;

        // Only content type 3 shows the tip dialog; any other value leaves it hidden.
        if (contentType == 3) {
            //对话框类型

            MatchUIGuideContent(tipObject,tipLabel.gameObject,attr);
        }

        //声明提示类型
        int remindType = attr.guideReminderType;

        // Reminder type 0 means none; 1 is the notice line and any other value is the timed speech
        // box, as ShowRemind splits them.
        if (remindType != 0) {

            ShowRemind(remindType, attr);
        }


        //声明遮罩类型
        int maskType = attr.maskType;

        if (maskType == 1) {
            //灰色遮罩
            bgObject.SetActive(true);

        }

        //黑色遮罩
        if (attr.blackType == 1) {

            blackObject.gameObject.SetActive(true);
        }


        //蓝色背景的类型
        if (attr.blueBgType != 0) {

            // blueBgType is one-based: values 1 to 3 pick bluebgs[0] to bluebgs[2].
            bluebgs[attr.blueBgType - 1].SetActive(true);

        }



        //显示指引手指
        string fingerPosition = attr.fingerPosition;

        if (fingerPosition != null && !fingerPosition.Equals(string.Empty)) {
        
            fingerObject.SetActive(true);

            // The format is x,y,duration; the third field is parsed in both branches, so it must
            // be present even when the finger stays still.
            string[] posArray = fingerPosition.Split(',');

            float tweenDuration = float.Parse(posArray[2]);
          
            if (posArray[0].Contains("-") || posArray[1].Contains("-")) {
                //需要移动
                string[] xArray = null;

                // An x that starts with '-' is read as one negative number, not as a range.
                if (posArray[0].Contains("-") && !posArray[0].Substring(0,1).Equals("-")) {
                    // Example: 100-300,-50,0.5 splits x into 100 and 300, while -50 starts with a
                    // minus and stays one value, so the finger tweens from (100,-50) to (300,-50)
                    // in 0.5 seconds.
                    xArray = posArray[0].Split('-');
                } else {
                    xArray = new string[2];
                    xArray[0] = posArray[0];
                    xArray[1] = posArray[0];
                }
               
                string[] yArray = null;

                if (posArray[1].Contains("-") && !posArray[1].Substring(0,1).Equals("-")) {
                    yArray = posArray[1].Split('-');
                } else {
                    yArray = new string[2];
                    yArray[0] = posArray[1];
                    yArray[1] = posArray[1];
                }

                // The finger is set to the from point as well, so its position matches the tween's
                // start.
                fingerObject.transform.localPosition = new Vector3(float.Parse(xArray[0]), float.Parse(yArray[0]),0f);

                TweenPosition tweenPosition = fingerObject.GetComponent<TweenPosition>();

                tweenPosition.from = new Vector3(float.Parse(xArray[0]), float.Parse(yArray[0]),0f);
                tweenPosition.to = new Vector3(float.Parse(xArray[1]), float.Parse(yArray[1]),0f);

                tweenPosition.duration = tweenDuration;

                tweenPosition.enabled = true;

            } else {
                //不需要移动
                float X = float.Parse(posArray[0]);
                float Y = float.Parse(posArray[1]);

                TweenPosition tweenPosition = fingerObject.GetComponent<TweenPosition>();
                // The tween is turned off so one left running from an earlier moving step does not
                // carry the finger away from this fixed point.
                tweenPosition.enabled = false;

                fingerObject.transform.localPosition = new Vector3(X, Y, 0f);
            }
             
        }

    }

    //计算位置外加设定宽高
    public void MatchUIGuideContent(GameObject parentObject,GameObject labelObject,GuideAttr attr) {

        string PrefixStr = "3D_";//前缀标识

        //设置显示的时候大框框位置
        Vector3 pos = new Vector3(Screen.width, Screen.height, 0);
        //目标UI组件的宽高
        float widgetPos_X = 0;
        float widgetPos_Y = 0;
        //偏移系数
        int changeValue = 0;
        int changeValue_Y = 0;
        
        //坐标格式校验
        if (attr.guideContentPosition == null || attr.guideContentPosition.Equals(string.Empty)) {

            pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        } else if (attr.guideContentPosition.Contains(",")) {

            //1坐标方式
            string[] posArray = attr.guideContentPosition.Split(',');

            // The comma test comes before the 3D_ test, so any value holding a comma is read as
            // coordinates. Example on a 1280x720 screen: 100,-50 gives pos (740, 310).
            pos = new Vector3((Screen.width / 2) + float.Parse(posArray[0]), (Screen.height / 2) + float.Parse(posArray[1]), 0f);

        }
        else if (attr.guideContentPosition.Contains(PrefixStr)){

            //2场景3D物体显示位置
            string ContentPosition = attr.guideContentPosition;
            int IndexOf = ContentPosition.IndexOf(PrefixStr);	//取物体名称
            // The object name is everything after the first 3D_, so 3D_Truck gives Truck;
            // GameObject.Find returns only active objects.
            string ObjName = ContentPosition.Substring(IndexOf + PrefixStr.Length);
            GameObject parentObj = GameObject.Find(ObjName);
            if (parentObj != null) {
                //世界坐标转屏幕坐标
                pos = Camera.main.WorldToScreenPoint(parentObj.transform.position);
                // A 3D target gets a fixed size of 10 by 10 in the offsets below.
                widgetPos_X = 10;
                widgetPos_Y = 10;
            }
			
        }else {

            //3游戏里UI相对坐标
            string ContentPosition = attr.guideContentPosition;
            // UI targets are looked up under Client/UI Root and projected with the camera found
            // there rather than Camera.main.
            GameObject parentObj = GameObject.Find("Client/UI Root/" + ContentPosition);
            if (parentObj != null)
            {
                GameObject CameraObj = GameObject.Find("Client/UI Root/Camera");
                Camera uiCamera = CameraObj.GetComponent<Camera>();
                //世界坐标转屏幕坐标
                pos = uiCamera.WorldToScreenPoint(parentObj.transform.position);
                UIWidget parentObj_Widget = parentObj.GetComponent<UIWidget>();
                //取UI组件的宽高信息
                widgetPos_X = parentObj_Widget.width;
                widgetPos_Y = parentObj_Widget.height;
                //UI组件中中心点位置x轴将负责x轴信息
                if (parentObj_Widget.pivotOffset.x == 0)
                {
                    // These shifts move pos from the widget's pivot to its centre: pivotOffset x 0
                    // with width 200 adds 100, x 1 subtracts 100, and a pivot of 0.5 adds nothing.
                    changeValue = parentObj_Widget.width / 2;
                }
                else if (parentObj_Widget.pivotOffset.x == 1)
                {
                    changeValue = -parentObj_Widget.width / 2;
                }
                //UI组件中中心点位置y轴将负责y轴信息
                if (parentObj_Widget.pivotOffset.y == 0)
                {
                    // The same holds for y: pivotOffset y 0 adds half the height and 1 subtracts
                    // it.
                    changeValue_Y = parentObj_Widget.height / 2;

                }
                else if (parentObj_Widget.pivotOffset.y == 1)
                {
                    changeValue_Y = -parentObj_Widget.height / 2;

                }
            }

        }


        parentObject.SetActive(true);

        //大框框设置宽高
        UISprite contentSprite = parentObject.GetComponent<UISprite>();

        // guideContentSize is width,height and gives the box sprite and its label the same size.
        string[] sizeArray = attr.guideContentSize.Split(',');

        contentSprite.width = int.Parse(sizeArray[0]);

        contentSprite.height = int.Parse(sizeArray[1]);
        //内容框框设置宽高
        UILabel contentLable = labelObject.GetComponent<UILabel>();

        contentLable.width = int.Parse(sizeArray[0]);

        contentLable.height = int.Parse(sizeArray[1]);

        contentLable.text = attr.guideContent;
        //箭头图标
        arrowObject.SetActive(true);

        UISprite arrowSprite = arrowObject.GetComponent<UISprite>();

        int arrowType = attr.arrowType;

        // The box sits to the right of the target, past half the target width, half its own width
        // and the arrow width. Example: a target at screen centre 100 wide, a box 200 wide and an
        // arrow 30 wide give x = 50 + 100 + 30 = 180, with the arrow at -100 on the box's left
        // edge.
        if (arrowType == 1) {
            //向左
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 + widgetPos_X/2 + contentSprite.width / 2 + arrowSprite.width + changeValue, pos.y - Screen.height / 2 + changeValue_Y,0f);
            arrowObject.transform.localPosition = new Vector3(-contentSprite.width / 2, 0, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, 180);

        } else if (arrowType == 2) {
            //向右
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 - widgetPos_X/2 - contentSprite.width / 2 - arrowSprite.width + changeValue,pos.y - Screen.height / 2 + changeValue_Y, 0f);
            // This mirrors type 1: the box sits left of the target, and the unrotated arrow at its
            // right edge points back at it.
            arrowObject.transform.localPosition = new Vector3(contentSprite.width / 2, 0, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, 0);

        } else if (arrowType == 3) {
            //向下正中央
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 + contentSprite.width / 2 - (arrowSprite.width / 2 + 18) + changeValue, pos.y - Screen.height / 2 - widgetPos_Y/2 - contentSprite.height / 2 - arrowSprite.height + changeValue_Y, 0f);

            // The box sits below the target with the arrow on its top edge, 18 plus half the arrow
            // width in from the left; the box's x is shifted by the opposite amount, so box x plus
            // arrow x equals the target's x.
            arrowObject.transform.localPosition = new Vector3(-contentSprite.width / 2 + arrowSprite.width / 2 + 18, contentSprite.height / 2, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, 90);


        } else if (arrowType == 4) {
            //向下偏右
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 - contentSprite.width / 2 + (arrowSprite.width / 2 + 18) + changeValue,pos.y - Screen.height / 2 - widgetPos_Y/2 - contentSprite.height / 2 - arrowSprite.height + changeValue_Y, 0f);

            // Type 4 mirrors this with the arrow near the right edge; types 5 and 6 below put the
            // box above the target and the arrow on its bottom edge.
            arrowObject.transform.localPosition = new Vector3(contentSprite.width / 2 - arrowSprite.width / 2 - 18, contentSprite.height / 2, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, 90);

        } else if (arrowType == 5) {
            //向上正中央
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 + contentSprite.width / 2 - (arrowSprite.width / 2 + 18) + changeValue, pos.y - Screen.height / 2 +  widgetPos_Y/2 + contentSprite.height / 2 + arrowSprite.height + changeValue_Y, 0f);

            arrowObject.transform.localPosition = new Vector3(-contentSprite.width / 2 + arrowSprite.width / 2 + 18, -contentSprite.height / 2, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, -90);

        } else if (arrowType == 6) {
            //向上偏右
			parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2 - contentSprite.width / 2 + (arrowSprite.width / 2 + 18) + changeValue, pos.y - Screen.height / 2 + widgetPos_Y/2 + contentSprite.height / 2 + arrowSprite.height + changeValue_Y, 0f);

            arrowObject.transform.localPosition = new Vector3(contentSprite.width / 2 - arrowSprite.width / 2 - 18, -contentSprite.height / 2, 0);

            arrowObject.transform.eulerAngles = new Vector3(0, 0, -90);


        } else {

            // Any other arrow type centres the box on pos and hides the arrow.
            parentObject.transform.localPosition = new Vector3(pos.x - Screen.width / 2, pos.y - Screen.height / 2, 0f);

            arrowObject.SetActive(false);
        }

    }

    public void ShowRemind(int Types,GuideAttr attr) {

        // An earlier step's timer would hide this step's notice or box early.
        if (Routine != null) {

            Client.StopMonoCoroutine(Routine);
        }

        // Type 1 only fills in the notice text and starts no timer, so the notice stays up until
        // something else hides it.
        if(Types == 1)
        {
			//播报
            noticeObject.SetActive(true);

            noticeLabel.text = attr.guideReminderContent;

        }else {

            contentObject.SetActive(true);

            UISprite contentSprite = contentObject.GetComponent<UISprite>();

            string[] sizeArray = attr.guideReminderSize.Split(',');

            contentSprite.width = int.Parse(sizeArray[0]);

            contentSprite.height = int.Parse(sizeArray[1]);

            UISprite headSprite = manHead.GetComponent<UISprite>();

            // The label leaves room for half the head icon, whose width is read from manHead.
            contentLabel.width = contentSprite.width - headSprite.width / 2;

            contentLabel.height = contentSprite.height;

            contentLabel.text = attr.guideReminderContent;

            int screenWidth = Screen.width;

            // Example: a 1280-wide screen, a head 100 wide and a box 400 wide give x = -640 + 20 +
            // 50 + 200 = -370, putting the box's left edge 70 units from -640.
            contentObject.transform.localPosition = new Vector3((-screenWidth / 2) + 20 + headSprite.width / 2 + contentSprite.width / 2, 0, 0);

            // The head sits on the box's bottom-left corner.
            manHead.transform.localPosition = new Vector3(-contentSprite.width / 2, -contentSprite.height / 2, 0f);

            // The speech box hides itself after 3 seconds; the handle is kept so the next
            // ShowRemind can cancel it.
            Routine = Client.StartMonoCoroutine(AutoHideRemind(3));

        }

    }

    private IEnumerator AutoHideRemind(int time) {

        yield return new WaitForSeconds(time);

        // After the wait both reminder parts are hidden, the notice too, and the null checks skip
        // objects destroyed during the wait, as ClearUI would do.
        if (contentObject != null) {

            contentObject.SetActive(false);

        }

        if (noticeObject != null) {

            noticeObject.SetActive(false);
        }

        if (Routine != null) {

            Client.StopMonoCoroutine(Routine);
        }

    }

    public void InitUI() {

        // Resets the overlay pieces so ones from the previous step don't stay visible; the arrow
        // is not reset here, but it lives under tipObject, which is.
        gameObject.SetActive(false);

        fingerObject.SetActive(false);

        bgObject.SetActive(false);

        contentObject.SetActive(false);

        tipObject.SetActive(false);

        noticeObject.SetActive(false);

        move.SetActive(false);

        for (int i = 0; i < bluebgs.Length; i++) {

            bluebgs[i].SetActive(false);
        }

        fire.SetActive(false);

        kuangObject.SetActive(false);

        line.SetActive(false);

        blackObject.SetActive(false);

        fingersClick.SetActive(false);

    }

    

    /// <summary>
    /// Hide and show toggle only the root, so the children keep their state and showing again
    /// brings back the last layout.
    /// </summary>
    public void HideGuideObject(){
        transform.gameObject.SetActive(false);
    }
    
    
    public void ShowGuideObject(){
        transform.gameObject.SetActive(true);
    }
    
    public void ClearUI()
    {
        // Destroys the whole panel; the fields on this component can't be used afterwards.
        GameObject.Destroy(transform.gameObject);
    }

}
