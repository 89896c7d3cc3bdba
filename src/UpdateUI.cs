/*
 * Drives a loading screen with a tip label, a progress slider and a modal popup that shows either
 * two buttons or one centred button. Init must run before the other methods, since it finds the
 * child objects by path and caches them. Each button handler closes the popup and then calls
 * whichever callback the last ShowPopup or ShowPopupOneButton stored. ShowLoginUI moves the whole
 * canvas behind or in front of other UI by sorting order and sibling index.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpdateUI : MonoBehaviour {
	public delegate void OnUpdateBtnClick();
	private Text mText;
	private Slider mSlider;										//进度条
	private GameObject mSliderObj;
	private GameObject mTipsObj;
	private GameObject mImageObj;
	private GameObject mPopup;										//弹出窗口

	private Text mPopupTitle;										//标题
	private Text mPopupContent;										//内容
	
	private Text mBtnLeftText;										//左按钮
	private Text mBtnRightText;										//右按钮
	private Text mBtnCenterText;									//中间按钮
	private GameObject mBtnLeft;									
	private GameObject mBtnRight;	
	private GameObject mBtnCenter;

	OnUpdateBtnClick mBtnLeftClick = null;						
	OnUpdateBtnClick mBtnRightClick = null;
	OnUpdateBtnClick mBtnCenterClick = null;
	bool mIsTitleChange = false;										//标题是否改变
	bool mIsProgressChange = false;										//进度条是否改变

	string mTitle;														//标题
	float mMaxProgress = 0;
	float mCurProgress = 0;

	void Awake()
	{
		// Stretches bg's width to the screen aspect at its fixed height. With size.y 720 on a
		// 1920x1080 screen, 1920*720/1080 gives a width of 1280.
		var rect = transform.FindChild("bg").GetComponent<RectTransform>();
		var size = rect.sizeDelta;
		var width = Screen.width*size.y/Screen.height;
		size.x = width;
		rect.sizeDelta = size;
	}

	public void Init()
	{
		// Paths are relative to this transform. A missing child makes FindChild return null, and
		// the call that follows throws.
		mText = transform.FindChild("TipsText").GetComponent<Text>();
		mSlider = transform.FindChild("Slider").GetComponent<Slider>();
		mSliderObj = transform.FindChild("Slider").gameObject;
		mTipsObj = transform.FindChild("TipsText").gameObject;
		mImageObj = transform.FindChild("Image").gameObject;
		mPopup = transform.FindChild("Popup").gameObject;

		mPopupTitle = transform.FindChild("Popup/AtlasText/TitleName").GetComponent<Text>();
		mPopupContent = transform.FindChild("Popup/AtlasText/TiShiText").GetComponent<Text>();
		mBtnLeft = transform.FindChild("Popup/AtlasCommon/QuXiaoBtn").gameObject;
		mBtnRight = transform.FindChild("Popup/AtlasCommon/QueDingBtn").gameObject;
		mBtnCenter = transform.FindChild("Popup/AtlasCommon/CenterQueDingBtn").gameObject;
		Button mLeft = mBtnLeft.GetComponent<Button>();
		Button mRight = mBtnRight.GetComponent<Button>();
		Button mCenter = mBtnCenter.GetComponent<Button>();
		mBtnLeftText = transform.FindChild("Popup/AtlasText/QuXiaoText").GetComponent<Text>();
		mBtnRightText = transform.FindChild("Popup/AtlasText/QueDingText").GetComponent<Text>();
		mBtnCenterText = transform.FindChild("Popup/AtlasText/CenterQueDingText").GetComponent<Text>();

		// Closing first means a callback that opens a new popup is not hidden straight away by
		// this handler.
		mLeft.onClick.AddListener(()=>{
			ClosePopup();
			if(mBtnLeftClick != null)
			{
				mBtnLeftClick();
			}
		});
		mRight.onClick.AddListener(()=>{
			ClosePopup();
			if(mBtnRightClick != null)
			{
				mBtnRightClick();
			}
		});
		mCenter.onClick.AddListener(()=>{
			ClosePopup();
			if(mBtnCenterClick != null)
			{
				mBtnCenterClick();
			}
		});
	}

	/// <summary>
	/// Hides everything but the background. ShowNormalPanel brings back only the slider and the tip
	/// label, not the image or the popup.
	/// </summary>
	public void ShowBG()
	{
		mSliderObj.SetActive(false);
		mTipsObj.SetActive(false);
		mImageObj.SetActive(false);
		mPopup.SetActive(false);
	}

	public void SetTitle(string title)
	{
		mText.text = title;
	}

	public void SetProgress(float max,float cur)
	{
		// Stores only the ratio: cur 30 of max 120 sets value 0.25. A max of 0 gives a non-finite
		// ratio rather than an exception.
		mSlider.value = cur/max;
	}

	public void SetActive(bool active)
	{
		this.gameObject.SetActive (active);
	}

	public void SetProgressActive(bool active)
	{
		mSlider.gameObject.SetActive (active);
	}

	//显示带有两个按钮的弹出窗口
	public void ShowPopup(string title,string content,OnUpdateBtnClick left,OnUpdateBtnClick right,string leftText,string rightText)
	{
		mPopup.SetActive (true);
		mBtnLeftText.gameObject.SetActive(true);
		mBtnRightText.gameObject.SetActive(true);
		mBtnCenterText.gameObject.SetActive(false);
		mBtnLeft.SetActive (true);
		mBtnRight.SetActive (true);
		mBtnCenter.SetActive (false);

		mPopupTitle.text = title;
		mPopupContent.text = content;
		// Only the left and right callbacks are replaced. A centre callback from an earlier
		// one-button popup stays stored while its button is hidden.
		mBtnRightClick = right;
		mBtnLeftClick = left;
		mBtnLeftText.text = leftText;
		mBtnRightText.text = rightText;
	}

	//显示带有一个按钮的弹出窗口
	public void ShowPopupOneButton(string title,string content,OnUpdateBtnClick btnClick,string buttonText)
	{
		mPopup.SetActive (true);
		mBtnLeftText.gameObject.SetActive(false);
		mBtnRightText.gameObject.SetActive(false);
		mBtnCenterText.gameObject.SetActive(true);
		mBtnLeft.SetActive (false);
		mBtnRight.SetActive (false);
		mBtnCenter.SetActive (true);

		mPopupTitle.text = title;
		mPopupContent.text = content;
		// The left and right callbacks from an earlier two-button popup stay stored, hidden along
		// with their buttons.
		mBtnCenterClick = btnClick;
		mBtnCenterText.text = buttonText;
	}
	
	public void ClosePopup()
	{
		mPopup.SetActive (false);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so references stay usable until then.
	/// </summary>
	public void Release()
	{
		Destroy(this.gameObject);
	}

	public void ShowLoginUI(bool active)
	{
		var canvas = GetComponent<Canvas>();
		if(active)
		{
			// -1 and first sibling put this canvas behind the others; 100 and last sibling bring
			// it back on top.
			canvas.sortingOrder = -1;
			transform.SetAsFirstSibling();
		}
		else
		{
			canvas.sortingOrder = 100;
			transform.SetAsLastSibling();
		}
	}

	public void ShowNormalPanel()
	{
		mSliderObj.SetActive(true);
		mTipsObj.SetActive (true);
	}
}
