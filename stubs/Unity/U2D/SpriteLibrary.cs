// Stand-in for UnityEngine.U2D (SpriteAtlas) and U2D.Animation (sprite libraries and resolvers): sprites are kept by category and label.
using System;
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    /// <summary>
    /// This stub's SpriteAtlas has no members, unlike Unity's, which hands out its packed sprites
    /// through GetSprite and GetSprites.
    /// </summary>
    public class SpriteAtlas : Object { }
}

namespace UnityEngine.U2D.Animation
{
    public class SpriteLibraryAsset : ScriptableObject
    {
        [Serializable]
        public class Category
        {
            public string name;
            public List<string> labels = new List<string>();
            public List<Sprite> sprites = new List<Sprite>();
        }

        public List<Category> categories = new List<Category>();

        public IEnumerable<string> GetCategoryNames() => categories.ConvertAll(c => c.name);
        public IEnumerable<string> GetCategoryLabelNames(string category) => categories.Find(c => c.name == category)?.labels ?? new List<string>();

        public Sprite GetSprite(string category, string label)
        {
            var c = categories.Find(x => x.name == category);
            int i = c == null ? -1 : c.labels.IndexOf(label);
            return i >= 0 && i < c.sprites.Count ? c.sprites[i] : null;
        }
    }

    public class SpriteLibrary : Behaviour
    {
        public SpriteLibraryAsset spriteLibraryAsset;
        public Sprite GetSprite(string category, string label) => spriteLibraryAsset == null ? null : spriteLibraryAsset.GetSprite(category, label);

        /// <summary>Has every resolver under it take its sprite from this library again.</summary>
        public void RefreshSpriteResolvers()
        {
            foreach (var resolver in GetComponentsInChildren<SpriteResolver>(true)) resolver.Resolve();
        }
    }

    /// <summary>Puts the sprite its library holds under the category and label on the SpriteRenderer beside it.</summary>
    public class SpriteResolver : Behaviour
    {
        string category, label;

        public bool SetCategoryAndLabel(string category, string label)
        {
            this.category = category;
            this.label = label;
            return Resolve();
        }

        internal bool Resolve()
        {
            var library = GetComponentInParent<SpriteLibrary>(true);
            var sprite = library == null ? null : library.GetSprite(category, label);
            var renderer = GetComponent<SpriteRenderer>();
            if (sprite == null || renderer == null) return false;
            renderer.sprite = sprite;
            return true;
        }
    }
}
