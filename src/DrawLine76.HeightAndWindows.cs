/*
 * Moves the wall height between the on-screen controls and an internal value, and draws the IMGUI
 * overlay with its popup windows. The height is stored as metres × 4 in wallHeight and, rounded to
 * three decimals, in DisplayHeight. UpdateWallHeightImperial and the metric methods read the
 * controls into these fields and then call moveHousePoint. UpdateHeightField does the reverse: it
 * reads DisplayHeight and fills either the feet field and the two inch dropdowns, using
 * ToFraction64, or the millimetre field. OnGUI runs on every GUI pass, lays out fixed screen areas
 * and draws each window whose show flag is set; each window callback draws labels and a close
 * button that clears its flag, so the window is gone on the next pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using LitJson;

public partial class DrawLine76 : MonoBehaviour
{
	//显示高度输入框的值
	public void UpdateWallHeightImperial(int val = 0, string heightVal="")
	{
		// Nothing is computed unless the camera mode is 2D or 3D and the unit is inches, yet
		// moveHousePoint at the end runs in every case. The val argument is always overwritten by
		// the inch dropdown index, so only heightVal, the feet text, matters to callers.
		if (currentCameraMode == "2D" || currentCameraMode == "3D")
		{
			if (productInfopannel.measurementUnit == "in")
			{
				// The dropdown index is used as whole inches, so option i must stand for i inches;
				// UpdateHeightField relies on the same mapping when it writes the index back.
				val = heightInchDropDown.value;    //英尺值：7， 吊顶的初始高度
				float val1 = (val + 1) / 39.3701f;  //米吊顶初始高度
				float val2 = 0;
				// float.TryParse writes 0 when parsing fails, so an empty or non-numeric feet text
				// counts as 0 feet.
				float.TryParse(heightVal, out val2);  //val2英尺高度， 2.88
				// Index 0 of the fraction dropdown means no fraction. Any other option text must
				// have the form numerator/denominator, because both halves of the split are
				// indexed below and a text without '/' would throw.
				if (expandedHeightInchDropdown.value.ToString() != "0")
				{
					String expandedVal = expandedHeightInchDropdown.options[expandedHeightInchDropdown.value].text;  // 1/100
					string[] strExpandedVal = expandedVal.Split('/');
					float fenzi = 1;
					float fenmu = 1;
					// TryParse also writes 0 for a part that does not parse, so the starting value
					// 1 never survives a failed parse.
					float.TryParse(strExpandedVal[0], out fenzi);   // 1
					float.TryParse(strExpandedVal[1], out fenmu);   // 100
					float fenshu = fenzi / fenmu;      //0.01
					// Whole and fractional inches are turned into feet. For example, feet text 7,
					// inch index 6 and option "1/2" give (6 + 0.5) / 12 ≈ 0.5417, so val2 =
					// Round(7.5417, 3) = 7.542.
					float yingchi = (val + fenshu) / 12;   //英尺初始高度

					float yingchiVal2 = val2 + yingchi;            //英尺高度
					val2 = (float)System.Math.Round(yingchiVal2, 3);
				}
				else
				{
					// Without a fraction only whole inches are added: 7 ft with index 6 gives
					// Round(7 + 0.5, 3) = 7.5.
					val2 = (float)System.Math.Round(val2 + val / 12f, 3);
				}
				// Feet to metres at 3.2808 ft per metre: 7.542 / 3.2808 ≈ 2.2988.
				float mVal = val2 / 3.2808f;

				// wallHeight holds four times the metre value (≈ 9.195 in the example).
				// UpdateHeightField divides by 4 to get metres back, so both sides must keep this
				// factor.
				wallHeight = mVal * 4;
				DisplayHeight = (float)System.Math.Round(wallHeight, 3);
			}
		}
		// Called whether or not the height was changed above.
		moveHousePoint(linePointContainer);
	}

	public void UpdateWallHeightMetric(string heightVal)
	{
		// Same scaling as the imperial path but from millimetres. The heightVal argument is
		// replaced by heightFieldMetric.text, so the argument's content is never used. For
		// example, "870" gives 0.87 m and wallHeight 3.48; text that does not parse gives 0.
		if (currentCameraMode == "2D" || currentCameraMode == "3D")
		{
			heightVal = heightFieldMetric.text;
			float val;
			float.TryParse(heightVal, out val);
			float val1 = val / 1000;   // 0.87
			wallHeight = val1 * 4;
			DisplayHeight = (float)System.Math.Round(wallHeight, 3);
		}
		// Called whether or not the height was changed above.
		moveHousePoint(linePointContainer);
	}

	//更新吊顶高度
	public void UpdateWallHeightMetricTest(string heightVal){
		// Same computation as UpdateWallHeightMetric but without the moveHousePoint call, so only
		// wallHeight and DisplayHeight change.
		if (currentCameraMode == "2D" || currentCameraMode == "3D")
		{
			heightVal = heightFieldMetric.text;
			float val;
			float.TryParse(heightVal, out val);
			float val1 = val / 1000;   // 0.87
			wallHeight = val1 * 4;
			DisplayHeight = (float)System.Math.Round(wallHeight, 3);
		}
	}


	public void UpdateHeightField()
	{

		// Writes DisplayHeight back into the controls for the current unit and shows only those
		// controls, so it is the inverse of the update methods above.
		if (productInfopannel.measurementUnit == "in")
		{
			
			heightInchDropDown.gameObject.SetActive(true);
			heightFieldImperial.gameObject.SetActive(true);
			expandedHeightInchDropdown.gameObject.SetActive(true);
			heightFieldMetric.gameObject.SetActive(false);
			// DisplayHeight / 4 is metres, and × 3.2808 gives feet rounded to three decimals:
			// 9.195 → 2.29875 m → 7.542 ft.
			double heightVal = System.Math.Round(DisplayHeight / 4.0f * 3.2808f, 3);  //7吋
			float heightVal1 = (DisplayHeight / 4.0f);   // 0.87m
			// double.ToString uses the current culture, so the split on '.' expects a dot as the
			// decimal separator. With no fractional part, only the feet field is set, the inch
			// dropdown goes to 0 and the fraction dropdown is left as it was.
			string strHeightVal = heightVal.ToString();

			string[] strDispaly = strHeightVal.Split('.');
			heightFieldImperial.text = strDispaly[0];
			string expandedstrDispaly = "0";
			int valexop = 0;
			if (strDispaly.Length > 1)
			{
				//检查点
				float decimalVal = 0;
				float.TryParse(strDispaly[1], out decimalVal);
				// The digits after the dot become a fraction of a foot: "542" → 542 / 10^3 =
				// 0.542.
				double temp = decimalVal / Math.Pow(10, strDispaly[1].Length);
				print("temp  " + temp);

				// × 12 turns the fraction of a foot into inches (6.504). ToFraction64 then splits
				// that into whole inches and the nearest sixty-fourth, giving ["6", "1", "2"]
				// here.
				List<string> retStr = ToFraction64(temp * 12);
				// One element means whole inches only, so the fraction dropdown is reset to its
				// no-fraction entry.
				if (retStr.Count == 1)
				{
					int.TryParse(retStr[0], out valexop);
					expandedHeightInchDropdown.value = 0;
				}
				else if (retStr.Count == 2)
				{
					valexop = 0;
					// Two elements mean less than one inch: the inch dropdown gets 0 and the
					// option whose text equals the fraction is selected. If no option matches, the
					// fraction dropdown keeps its previous value; if several match, the last one
					// wins because the loop does not stop.
					string strOp = retStr[0] + "/" + retStr[1];

					for (int i = 0; i < expandedHeightInchDropdown.options.Count; i++)
					{
						if (strOp == expandedHeightInchDropdown.options[i].text)
						{
							expandedHeightInchDropdown.value = i;
						}
					}
				}
				else if (retStr.Count == 3)
				{
					valexop = 0;
					// Three elements mean whole inches plus a fraction, for example 6 and "1/2".
					// The option text must match exactly for the selection to change.
					int.TryParse(retStr[0], out valexop);

					String strOp = retStr[1] + "/" + retStr[2];
					for (int i = 0; i < expandedHeightInchDropdown.options.Count; i++)
					{
						if (strOp == expandedHeightInchDropdown.options[i].text)
						{
							expandedHeightInchDropdown.value = i;
						}
					}
				}
				expandedstrDispaly = strDispaly[1];
			}

			// Applied after all branches, so each branch only needs to set valexop.
			heightInchDropDown.value = valexop;
		}
		else
		{
			heightInchDropDown.gameObject.SetActive(false);
			heightFieldImperial.gameObject.SetActive(false);
			heightFieldMetric.gameObject.SetActive(true);
			expandedHeightInchDropdown.gameObject.SetActive(false);
			// Shows millimetres with a " mm" suffix, for example DisplayHeight 3.48 → 870 mm. The
			// value is not rounded before formatting.
			heightFieldMetric.text = DisplayHeight / 4.0f * 1000 + " mm";
		}
	}


	//转换成5/8形式
	static List<string> ToFraction64(double value)
	{
		// Splits value into a whole part truncated toward zero and a remainder rounded to the
		// nearest 1/64, then reduces the fraction by halving. The result is [whole] when the
		// fraction is zero, [num, den] when the whole part is zero, and [whole, num, den]
		// otherwise.
		int bottom = 64; //分母
		int top = (int)value;   //分子

		// Adding 0.5 before the cast rounds to the nearest sixty-fourth: 0.504 × 64 + 0.5 = 32.756
		// → 32.
		int basicTop = (int)((Math.Abs(value) - Math.Abs(top)) * bottom + 0.5);
		// A remainder that rounds up to 64/64 carries into the whole part. For example, 2.995
		// gives 63.68 + 0.5 → 64, so top becomes 3 and the numerator 0.
		if (basicTop == bottom)
		{
			top += (value < 0) ? -1 : 1;
			basicTop = 0;
		}


		// Halving both stops once either is odd. A zero numerator keeps halving until bottom is 1,
		// which sends the carried case above to the single result ["3"]; 32/64 ends as 1/2.
		while (basicTop % 2 == 0 && bottom % 2 == 0)
		{
			basicTop /= 2;
			bottom /= 2;
		}
		List<string> retStr = new List<string>();
		if (bottom > 1)
		{
			// A zero whole part is left out, so 0.5 gives ["1", "2"]; callers tell the three
			// shapes apart only by the list count.
			if (top != 0)
			{
				retStr.Add(top.ToString());
				retStr.Add(basicTop.ToString());
				retStr.Add(bottom.ToString());
				return retStr;
			}
			else
			{
				retStr.Add(basicTop.ToString());
				retStr.Add(bottom.ToString());
				return retStr;
			}

		}
		else
		{
			retStr.Add(top.ToString());
			return retStr;
		}
	}
	void OnGUI()
	{
		// While the recommend window is open, it is the only thing drawn: the return skips the
		// menus, the cursor handling and every other window for that pass.
		if (showRecommendWindow)
		{
			recommendWindow = GUI.ModalWindow(12, recommendWindow, doRecommendWindow, string.Empty, detailStyle);
			return;
		}


		GUI.skin = mySkin;

		// Fixed layout used below: a 58-pixel top bar across the screen, a 170-pixel menu column
		// on the right under it, the remaining centre, and an 85-pixel bar at the bottom.
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, 58));
		String text = string.Empty;
		if (menuType.Equals("anli"))
		{
		}

		else if (menuType.Equals("fixed"))
		{
		}
		else if (menuType.Equals("customer"))
		{
			if (showModel.Equals("2D"))
			{
			}
		}
		else if (menuType.Equals("fixed-detail"))
		{
			if (showModel.Equals("2D"))
			{
			}
		}
		GUILayout.EndArea();

		if (isShowMenu)
		{
			// Drawn only when isShowMenu is set; it fills the right column from below the top bar
			// to the screen bottom.
			GUILayout.BeginArea(new Rect((Screen.width - 170), 58, 170, Screen.height - 58));
			if (menuType.Equals("customer") || menuType.Equals("fixed-detail"))
			{
				if (showModel.Equals("2D"))
				{
				}
			}
			GUILayout.EndArea();
		}

		GUILayout.BeginArea(new Rect(0f, 58, Screen.width - 170, Screen.height - 58));
		GUILayout.EndArea();


		
		GUILayout.BeginArea(new Rect(0f, Screen.height - 85, Screen.width, 85));
		if (menuType.Equals("anli"))
		{

		}

		else if (menuType.Equals("fixed"))
		{
		}

		else if (menuType.Equals("fixed-detail") && !showTkJiaJuWindow && !isJieTu)
		{
		}

		else if (menuType.Equals("customer") && !showTkJiaJuWindow && !isJieTu)
		{
			if (showModel.Equals("2D"))
			{
			}
			if (!showModel.Equals("3D") && showModel.Equals("manyou"))
			{
			}
		}
			GUILayout.EndArea();

			// This runs after the bottom area is closed. The system cursor is made visible
			// whenever there is no custom cursor or ToolsDraw.isInArea returns false for the mouse
			// position; otherwise visibility is left unchanged.
			if (showModel.Equals("2D"))
			{
				
				if (currentCurrsor != null && ToolsDraw.isInArea(Input.mousePosition))
				{
				}
				else
				{
					Cursor.visible = true;
				}
			}
			else
			{

				if (currentCurrsor != null && ToolsDraw.isInArea(Input.mousePosition))
				{
				}
				else
				{
					Cursor.visible = true;
				}
			}



		
        // Each set flag draws its window. GUI.Window returns the rectangle after any dragging, so
        // storing it back keeps the window where the user left it on the next pass.
        if (WindowSwitch)
        {
            windowRect = GUI.Window(100, windowRect, WindowContain, string.Empty, tanChuStyle);
        }
        if (exceptionWindowSwitch)
        {
            exceptionWindowRect = GUI.Window(0, exceptionWindowRect, alertExceptionInfo, string.Empty, tanChuStyle);
        }
        if (showAddressWindow)
        {
            addressWindowRect = GUI.Window(0, addressWindowRect, doAddressWindow, string.Empty, addressBgStyle);
        }

		if (showUpdateYbjNameWindow)
		{
		}

        if (showWaitWindow)
        {

            waitWindow = GUI.Window(5, waitWindow, doWaitWindow, string.Empty, waitStyle2);
        }
        if (showModalWindow)
        {
            // While this modal window stays open, operateMode and currentCurrsor are cleared on
            // every pass, so any operation mode or custom cursor that was set does not survive it.
            modalWindow = GUI.ModalWindow(100, modalWindow, doModalWindow, string.Empty);
            operateMode = string.Empty;
            currentCurrsor = null;
        }
        if (showColorPickerWindow)
        {
            colorPickerWindow = GUI.ModalWindow(200, colorPickerWindow, doSomeThing, string.Empty, colorPickerWindowStyle);
        }
        if (showJhWindow)
        {
            jhWindow = GUI.Window(4, jhWindow, doJhWindow, string.Empty, tanChuStyle);
        }
        if (showBuyCarWindow)
        {
            buyCarWindow = GUI.Window(5, buyCarWindow, doBuyCarWindow, string.Empty, carBgStyle);
        }
        if (showCompanyListWindow)
        {
            companyListWindow = GUI.Window(5, companyListWindow, doCompanyListWindow, string.Empty, carBgStyle);
        }
        if (showHelpWindow)
        {
        }
        if (showMyHelpWindow)
        {
        }
        if (showDrawHelpWindow)
        {
        }
        if (show3dHelpWindow)
        {
        }
        if (showCzWindow1)
        {
            caoZuoWindow1 = GUI.Window(6, caoZuoWindow1, doCzWindow1, string.Empty, new2dBgStyle);
        }
        if (showCzWindow2)
        {
            caoZuoWindow2 = GUI.Window(7, caoZuoWindow2, doCzWindow2, string.Empty, new3dBgStyle);
        }
        if (showCzWindow3)
        {
            caoZuoWindow3 = GUI.Window(8, caoZuoWindow3, doCzWindow3, string.Empty, newMyBgStyle);
        }
    }

    private void doSomeThing(int windowId)
    {
    }

    private void doModalWindow(int windowId){

	}

	private void saveCustomerAnLi(int windowID) {

    }



    private void doYbjNameWindow(int windowID)
    {

    }



    private void doSaveAnLiWindow(int windowID)
    {

    }

    private void doSelectAnLiTypeWindow(int windowID)
    {
    }


    private void doUpdateDataWindow(int windowID)
    {
       
    }

    private void doHxNameWindow(int windowID)
    {
    }

    private void doYbjWindow(int windowID)
    {
    }

    private void doCzWindow1(int windowID)
    {
        // These rectangles are raw window coordinates, not passed through ToolsDraw.getRealRect
        // like the help windows below. The close button clears showCzWindow1, so OnGUI stops
        // drawing the window from the next pass.
        GUI.Label(new Rect(35f, 7f, 100f, 30f), "[2D模式操作方法]", centerStyle);
        if (GUI.Button(new Rect(163f, 5f, 25f, 25f), closeTexture2D, centerStyle))
        {
            showCzWindow1 = false;
        }

        GUI.Label(new Rect(10f, 40f, 150f, 30f), "鼠标左键：画图/删除/移动", caoZuoStyle);
        GUI.Label(new Rect(10f, 75f, 150f, 30f), "鼠标右键：整体移动", caoZuoStyle);
        GUI.Label(new Rect(10f, 110f, 150f, 30f), "鼠标滚轮：整体放大缩小", caoZuoStyle);
    }

    private void doCzWindow2(int windowID)
    {

    }

    private void doCzWindow3(int windowID)
    {
        // Same pattern as doCzWindow1, with a close button that clears showCzWindow3.
        GUI.Label(new Rect(52f, 7f, 100f, 30f), "[漫游模式操作方法]", centerStyle);
        if (GUI.Button(new Rect(183f, 5f, 25f, 25f), closeTexture2D, centerStyle))
        {
            showCzWindow3 = false;
        }

        GUI.Label(new Rect(10f, 40f, 160f, 30f), "鼠标右键：控制方向", caoZuoStyle);
        GUI.Label(new Rect(10f, 75f, 160f, 30f), "键盘W键：视角前进", caoZuoStyle);
        GUI.Label(new Rect(10f, 110f, 160f, 30f), "键盘S键：视角后退", caoZuoStyle);
        GUI.Label(new Rect(10f, 145f, 160f, 30f), "键盘A键：视角左移", caoZuoStyle);
        GUI.Label(new Rect(10f, 180f, 160f, 30f), "键盘D键：视角右移", caoZuoStyle);
        GUI.Label(new Rect(10f, 215f, 160f, 30f), "鼠标左键：摆放家具/壁纸/地板", caoZuoStyle);
        GUI.Label(new Rect(10f, 250f, 160f, 30f), "双击家具：变换样式/加入购物车", caoZuoStyle);
        GUI.Label(new Rect(10f, 285f, 160f, 30f), "删除家具：选中家具,按Delete键", caoZuoStyle);
    }

    private void doDetailWindow(int windowID)
    {
    }

    private void doUploadWindow(int windowID)
    {
        // Rectangles go through ToolsDraw.getRealRect, and the second label shows the gongsi
        // field. Closing clears showUploadWindow.
        GUI.Label(ToolsDraw.getRealRect(new Rect(10f, 50f, 230f, 30f)), "请联系QQ: 100000000", buyBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(6f, 90f, 230f, 30f)), gongsi, buyBlueStyle);

        if (GUI.Button(ToolsDraw.getRealRect(new Rect(0f, 140f, 240f, 30f)), "关 闭", centerStyle))
        {
            showUploadWindow = false;
        }
    }

    private void doRecommendWindow(int windowID)
    {
    }

    private void doBuyCarWindow(int windowID)
    {
    }

    private void doHelpWindow(int windowID)
    {
        // A fixed text guide in which every rectangle goes through ToolsDraw.getRealRect; the
        // close button clears showHelpWindow.
        GUI.Label(ToolsDraw.getRealRect(new Rect(10f, 10f, 600f, 30f)), "操作指南", helpTitleStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 40f, 80f, 30f)), "旋转视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 40f, 400f, 30f)), "按下鼠标右键左右滑动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 70f, 80f, 30f)), "拉近/远视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(115f, 70f, 400f, 30f)), "滑动鼠标滚轮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 100f, 80f, 30f)), "移动户型:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(105f, 100f, 400f, 30f)), "按下鼠标滚轮左右滑动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 130f, 80f, 30f)), "变换家具样式:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(125f, 130f, 400f, 30f)), "鼠标左键双击家具", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 160f, 80f, 30f)), "变换壁纸/地板:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 160f, 400f, 30f)), "鼠标左键点选右侧列表中的壁纸或地板图片，再点击户型的内侧墙壁或者地板", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 190f, 80f, 30f)), "移动家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 190f, 400f, 30f)), "鼠标左键点选家具不放，然后拖住移动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 220f, 80f, 30f)), "旋转家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 220f, 400f, 30f)), "鼠标左键点选家具，然后点击屏幕底部中间的绿色左右旋转按钮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 250f, 80f, 30f)), "删除家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 250f, 400f, 30f)), "鼠标左键点选家具，然后点击屏幕底部的删除按钮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 280f, 80f, 30f)), "添加家具到地板:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 280f, 400f, 30f)), "鼠标左键点一下右侧家具列表中的家具图片，然后点击地板", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 310f, 80f, 30f)), "添加家具到墙壁:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 310f, 400f, 30f)), "鼠标左键点一下右侧家具列表中的家具图片，然后点击墙壁", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 340f, 80f, 30f)), "添加吊顶:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 340f, 400f, 30f)), "鼠标左键点一下右侧家具列表中的吊顶图片，然后点击地板", leftStyle);

        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 370f, 80f, 30f)), "3D设计模式:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(120f, 370f, 400f, 30f)), "在此模式下，可以拖动摆放家具，变换样式", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 400f, 80f, 30f)), "漫游模式:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 400f, 400f, 30f)), "在此模式下，可以按屏幕右下角的方向键（或者键盘W,A,S,D键）在房间中来回走动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 425f, 400f, 30f)), "，可按下右键滑动调整方向，也可拖放家具，变换家具样式", leftStyle);
        if (GUI.Button(ToolsDraw.getRealRect(new Rect(255f, 450f, 80f, 60f)), "关 闭", ybjStyle))
        {
            showHelpWindow = false;
        }
    }

    private void doMyHelpWindow(int windowID)
    {
        // Same layout as doHelpWindow, with a second button at the bottom.
        GUI.Label(ToolsDraw.getRealRect(new Rect(10f, 10f, 600f, 30f)), "漫游模式--操作指南", helpTitleStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 40f, 80f, 30f)), "旋转视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 40f, 400f, 30f)), "鼠标右键左右滑动屏幕", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 70f, 80f, 30f)), "移动视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 70f, 400f, 30f)), "按屏幕右下角方向键或键盘W,A,S,D键", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 100f, 80f, 30f)), "移动家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 100f, 400f, 30f)), "鼠标左键选中后移动家具", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 130f, 80f, 30f)), "变换家具样式:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(125f, 130f, 400f, 30f)), "双击家具", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 160f, 80f, 30f)), "变换壁纸/地板:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 160f, 400f, 30f)), "单击选择右侧【家具列表】中的壁纸或地板图片，再点击墙壁或者地板", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 190f, 80f, 30f)), "旋转家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 190f, 400f, 30f)), "左键单击选中家具，然后点击屏幕底部中间的绿色左右旋转按钮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 220f, 80f, 30f)), "删除家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 220f, 400f, 30f)), "左键单击选中家具，然后点击屏幕底部的删除按钮", leftStyle);

        if (GUI.Button(ToolsDraw.getRealRect(new Rect(255f, 450f, 80f, 60f)), "关 闭", ybjStyle))
        {
            showMyHelpWindow = false;
        }
        // Besides closing the window, this button stores "1" under the PlayerPrefs key
        // no_more_MyHelpWindow, so the choice persists between runs.
        if (GUI.Button(ToolsDraw.getRealRect(new Rect(400f, 450f, 200f, 60f)), "已熟悉操作，不再提示", ybjStyle))
        {
            PlayerPrefs.SetString("no_more_MyHelpWindow", "1");
            showMyHelpWindow = false;
        }
    }

    private void doDrawHelpWindow(int windowID)
    {
        // A fixed English guide; the close button clears showDrawHelpWindow.
        GUI.Label(ToolsDraw.getRealRect(new Rect(10f, 10f, 600f, 30f)), "Draw Help", helpTitleStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 40f, 400f, 30f)), "In 2D Mode", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 70f, 400f, 30f)), "1 draw a line with left mouse button and draw another line ", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 100f, 400f, 30f)), "  begin with one point of first line ", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 130f, 400f, 30f)), "2 use right mouse button to move the grid ", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 160f, 400f, 30f)), "3 use ‘clear all’button to make new one ", leftStyle);

        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 190f, 80f, 30f)), "In 3D Mode:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 220f, 400f, 30f)), "1 right mouse button : Rotate Camera", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 250f, 80f, 30f)), "2 middle mouse button : Zoom  View", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 280f, 80f, 30f)), "3 touch down middle mouse button and move : Move View ", leftStyle);
        if (GUI.Button(ToolsDraw.getRealRect(new Rect(255f, 450f, 80f, 60f)), "关 闭", ybjStyle))
        {
            showDrawHelpWindow = false;
        }

    }
    private void do3dHelpWindow(int windowID)
    {
        // A fixed guide in the same layout; the close button clears show3dHelpWindow.
        GUI.Label(ToolsDraw.getRealRect(new Rect(10f, 10f, 600f, 30f)), "设计模式--操作指南", helpTitleStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 40f, 400f, 30f)), "设计模式下，可以在预设户型或者自建户型中摆放，搭配家具，以及设置壁纸地板等", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 70f, 80f, 30f)), "旋转视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 70f, 400f, 30f)), "按下鼠标右键，左右滑动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 100f, 80f, 30f)), "拉近/远视角:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(115f, 100f, 400f, 30f)), "滑动鼠标滚轮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 130f, 80f, 30f)), "移动户型:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(105f, 130f, 400f, 30f)), "按下鼠标滚轮不放，左右滑动鼠标", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 160f, 80f, 30f)), "添加家具到地板:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 160f, 400f, 30f)), "先隐藏吊顶，然后点击右侧家具列表中的家具图片，然后点击地板", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 190f, 80f, 30f)), "添加家具到墙壁:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 190f, 400f, 30f)), "先隐藏吊顶，然后点击右侧家具列表中的家具图片，然后点击墙壁", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 220f, 80f, 30f)), "变换壁纸/地板:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(130f, 220f, 400f, 30f)), "先隐藏吊顶，点选右侧家具列表中的壁纸或地板图片，再点击墙壁或者地板", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 250f, 80f, 30f)), "移动家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 250f, 400f, 30f)), "鼠标左键点选家具不放，然后拖住移动", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 280f, 80f, 30f)), "旋转家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 280f, 400f, 30f)), "鼠标左键点选家具，然后点击屏幕底部中间的绿色左右旋转按钮", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 310f, 80f, 30f)), "变换家具样式:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(125f, 310f, 400f, 30f)), "鼠标左键双击家具", leftStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(26f, 340f, 80f, 30f)), "删除家具:", leftBlueStyle);
        GUI.Label(ToolsDraw.getRealRect(new Rect(100f, 340f, 400f, 30f)), "鼠标左键点选家具，然后点击屏幕底部的删除按钮", leftStyle);


        if (GUI.Button(ToolsDraw.getRealRect(new Rect(255f, 450f, 80f, 60f)), "关 闭", ybjStyle))
        {
            show3dHelpWindow = false;
        }

    }
    private void doCompanyListWindow(int windowID)
    {
    }

    private void doHxWindow(int windowID)
    {
    }

    private void doJhWindow(int windowID)
    {

    }
}
