/*
 * Parses a translation table of one JSON object per line into a static dictionary keyed by ID. It
 * then returns an ID's text, filled with arguments and wrapped in a size tag when a font size is
 * set. LoadTranslates must run first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace LuaFramework
{
    [Serializable]
    public class MCTranslator
    {
        public static bool IsInited { get; set; }

        public int ID;
        public string Content;
        public int FontSize;


        static Dictionary<int, MCTranslator> _translates = new Dictionary<int, MCTranslator>();
        static string AllContent;

        const char SPLIT_CHAR = '|';

        public static void LoadTranslates(string content)
        {
            AllContent = content;
            // Clearing lets a reload replace the old table; a duplicate ID within one load makes
            // Add throw, which the catch logs before moving on.
            _translates.Clear();

            var lines = content.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var lineText = lines[i];

                if (lineText.Equals(string.Empty))
                {
                    continue;
                }
                try
                {
                    MCTranslator tempTranslate = JsonUtility.FromJson<MCTranslator>(lineText);
                    _translates.Add(tempTranslate.ID, tempTranslate);
                }
                catch (Exception e)
                {
                    Debug.LogError("lineText:" + lineText);
                    Debug.LogError("读取翻译表出错，异常：" + e.Message);
                }

                // Set after each non-empty line, even one that failed to parse; content with only
                // empty lines leaves it unchanged.
                IsInited = true;
            }
        }

        public static string GetTranslateContent(int id, params object[] obj)
        {
            if (_translates.ContainsKey(id))
            {
                string result = string.Empty;
                // A call with no extra arguments passes an empty array, not null, so Content still
                // goes through string.Format.
                if (obj != null)
                {
                    result = string.Format(_translates[id].Content, obj);
                }
                else
                {
                    result = _translates[id].Content;
                }

                var fontSize = _translates[id].FontSize;
                if (fontSize != 0)
                {
                    // For example, FontSize 24 and text "Hi" give "<size=24>Hi</size>".
                    result = string.Format("<size={0}>{1}</size>", fontSize, result);
                }

                return result;
            }

            Debug.LogError("获取翻译失败，id:" + id + ",AllContent:" + AllContent);

            return "无此ID:" +id;
        }
    }
}
