/*
 * Declares the panel kinds as fixed integers starting at 1, not 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework {
    public enum PanelType { 
        Panel       = 1,         //面板
        PopPanel    = 2,         //窗口
        BG          = 3,         //背景
    }
}
