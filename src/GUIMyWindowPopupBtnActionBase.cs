/*
 * Builds a popup with a row of equal-size buttons centered along the bottom edge of its rect, over
 * a background box. Each button name maps to an action chain that starts with Close, and callers
 * can append more actions to it through AddOnButtonFunction. Clicks look up the chain at click
 * time, so actions added after construction still run. When the popup has exactly one button,
 * Update also lets the Enter key fire it, using a static frame number shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> A popup window that performs actions when clicking on buttons, and gets closed when
/// clicking some of the buttons. Is used for confirmation popups and such.
/// </summary>
public abstract class GUIMyWindowPopupBtnActionBase : GUIMyWindowPopupBase
{
    protected GUIMyButton m_closeButton;
    protected Rect m_rect;
    protected GUIMyBox m_bgBox;
    protected Dictionary<string, Action> m_btnActions = new Dictionary<string, Action>();
    protected Dictionary<string, GUIMyButton> m_btns = new Dictionary<string, GUIMyButton>();
    protected bool m_isClosableWithEnterKey = true;
    /// <summary>
    /// Shared by every instance, so that one Enter release in a frame is handled by only one popup.
    /// </summary>
    public static int s_keyPressedFrameNum = -1;
    
    public GUIMyWindowPopupBtnActionBase(GUIMyISoundHandler p_sound, Rect p_rect, string[] p_buttonNames,
                                         float p_padding, float p_btnHeight, float p_btnWidth) : base(p_sound)
    {
        m_rect = p_rect;
        m_bgBox = new GUIMyBox(p_rect, string.Empty);
        AddElement(m_bgBox);
        
        float yPos = p_rect.yMax - p_padding - p_btnHeight;
        float xOffset;
        
        if(p_buttonNames.Length % 2 == 0)
        {
            // For an even count, one padding gap sits on the center line, e.g. rect 0..400,
            // padding 10, width 80, two buttons: 195 - 80 - 0 = 115, giving buttons 115..195 and
            // 205..285 around x = 200.
            xOffset = 0.5f*(p_rect.xMin+p_rect.xMax-p_padding) - p_btnWidth - (0.5f*p_buttonNames.Length - 1)*(p_btnWidth+p_padding);
        }
        else
        {
            // For an odd count, the middle button is centered, e.g. three buttons: 160 - 90 = 70,
            // giving 70..150, 160..240 and 250..330.
            xOffset = 0.5f*(p_rect.xMin+p_rect.xMax-p_btnWidth) - 0.5f*(p_buttonNames.Length - 1)*(p_btnWidth+p_padding);
        }
        
        for(int i = 0; i < p_buttonNames.Length; i++)
        {
            var buttonName = p_buttonNames[i];
            var rect = new Rect(xOffset + i*(p_padding+p_btnWidth), yPos, p_btnWidth, p_btnHeight);
            
            Action function = null;
            // Close is first in the chain, so it runs before any function appended later.
            function += Close;    
            
            // Dictionary.Add throws on a duplicate button name.
            m_btnActions.Add(p_buttonNames[i], function);
            
            var button = new GUIMyButton(rect, buttonName, () => 
                {
                    // The chain is read by name at click time, so later calls to
                    // AddOnButtonFunction are included.
                    if(m_btnActions[buttonName] != null)
                        m_btnActions[buttonName]();
                });
            m_btns.Add(p_buttonNames[i], button);
            AddElement(button);
        }
    }
    
    /// <summary> Get a button element by its text </summary>
    public GUIMyButton GetButton(string buttonName)
    {
        return m_btns[buttonName];
    }

    /// <summary> Add a function to be performed when clicking one of the buttons.</summary>
    public void AddOnButtonFunction(string buttonName, GUIMyButton.ButtonFunction function)
    {
        // The indexer throws for a name not given to the constructor.
        Action act = m_btnActions[buttonName];
        act += () => function();
        m_btnActions[buttonName] = act;
    }
    
    public void AddCloseButton(float p_size, float p_offset, string p_style)
    {
        if(m_closeButton == null)
        {
            // Makes a p_size square in the top-right corner, moved p_offset left and down.
            Rect rect = new Rect(m_rect);
            rect.xMin = rect.xMax - p_size;
            rect.x -= p_offset;
            rect.yMax = rect.yMin + p_size;
            rect.y += p_offset;
            
            m_closeButton = new GUIMyButton(rect, string.Empty, Close, true, p_style);
            AddElement(m_closeButton);
        }
    }
    
    public override void Update()
    {
        base.Update();
        
        if(m_isClosableWithEnterKey && m_btnActions.Count == 1 && IsEnabled)
        {
            bool pressedEnterKey = Input.GetKeyUp(KeyCode.Return) && s_keyPressedFrameNum != Time.frameCount;
            
            if(pressedEnterKey)
            {
                s_keyPressedFrameNum = Time.frameCount;
                var enumer = m_btnActions.Values.GetEnumerator();
                enumer.MoveNext();
                // With Count checked to be 1, the first value is the only button's chain.
                enumer.Current.Invoke();

                if(m_sound != null)
                    m_sound.PlayButtonClickSound();
            }
        }
    }
}
