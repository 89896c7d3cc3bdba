/*
 * Turns the sprite bundles set in the inspector into a two-level lookup, from tag to sprite name
 * to Sprite, during Awake, and serves sprites from it to UI code. When a bundle repeats a sprite
 * name or a tag appears twice, the first entry is kept. Lookups that miss log an error and return
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AuditGame
{
	public class AuditSpriteManager : MonoBehaviour
	{
		/// <summary>
		/// 序列化贴图包
		/// </summary>
		[System.Serializable]
		public class SpriteBundle
		{
			/// <summary>
			/// Key of the outer lookup. All sprites of one bundle are found under this tag.
			/// </summary>
			public TextureTag tag;
			public List<Sprite> sprites;
		}

		/// <summary>
		/// 根据Tag查找Sprite
		/// </summary>
		private Dictionary<TextureTag, Dictionary<string, Sprite>> _spriteMap;

		public List<SpriteBundle> spriteBundles;

		public static AuditSpriteManager Instance { get; private set; } = null;
		private void Awake()
		{
			Instance = this;
			Init();
		}
		/// <summary>
		/// 初始化将序列化的贴图变成有效数据
		/// </summary>
		public void Init()
		{
			// A fresh map on each call, so calling Init again rebuilds the lookup from
			// spriteBundles.
			_spriteMap = new Dictionary<TextureTag, Dictionary<string, Sprite>>();
			//将spriteBundle序列化的贴图转存进_spriteMap
			foreach (var bundle in spriteBundles)
			{
				Dictionary<string, Sprite> nameSpriteMap = new Dictionary<string, Sprite>();
				foreach (var sprite in bundle.sprites)
				{
					// The first sprite with a given name wins and later duplicates are skipped.
					if (!nameSpriteMap.ContainsKey(sprite.name))
					{
						nameSpriteMap.Add(sprite.name, sprite);
					}
				}
				// When two bundles share a tag, the later bundle's sprites are dropped entirely,
				// not merged.
				if (!_spriteMap.ContainsKey(bundle.tag))
				{
					_spriteMap.Add(bundle.tag, nameSpriteMap);
				}

			}
		}

		/// <summary>
		/// 加载Sprite
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Sprite LoadSprite(TextureTag tag, string name)
		{
			Dictionary<string, Sprite> spriteMap;
			// On a missing tag, TryGetValue leaves spriteMap null, which the check below catches.
			_spriteMap.TryGetValue(tag, out spriteMap);
			if (spriteMap == null)
			{
				Debug.LogError("获取贴图失败，没有对应的图集，tag:" + tag);
				return null;
			}
			Sprite sprite = null;
			// A null name skips the lookup, because Dictionary throws on a null key.
			if (name != null)
			{
				spriteMap.TryGetValue(name, out sprite);
			}
			if (sprite == null)
			{
				Debug.LogError("获取贴图失败，没有对应的贴图，name:" + name);
				return null;
			}
			return sprite;

		}
		/// <summary>
		/// 为go对应的GUI贴图Image组件上设置贴图
		/// </summary>
		/// <param name="go"></param>
		/// <param name="tag"></param>
		/// <param name="name"></param>
		public void SetImage(GameObject go, TextureTag tag, string name)
		{
			Image image = go.GetComponent<Image>();
			if (image == null)
			{
				Debug.LogErrorFormat("设置贴图失败，{0}没有Image组件", go.name);
				return;
			}
			// The image keeps its current sprite when the lookup fails.
			Sprite sprite = LoadSprite(tag, name);
			if (sprite == null)
			{
				Debug.LogErrorFormat("设置贴图失败，没有与{0}对应的贴图", name);
				return;
			}
			image.sprite = sprite;
		}
	}
}
