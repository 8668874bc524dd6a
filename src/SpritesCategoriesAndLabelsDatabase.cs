/*
 * Keeps a serialized index from sprite-library label names to the categories they appear in,
 * filled by PopulateCategoriesAndLabels for each sprite library asset and queried by
 * RetrieveCategoryFromLabelHash. Labels are keyed by a modified Animator hash that is passed
 * around as a float carrying the same bits, so ConvertFloatToInt and ConvertIntToFloat move
 * between the two forms without changing any bit.
 */
using System.Collections.Generic;
using System;
using UnityEngine.U2D.Animation;
using UnityEngine;

public class SpritesCategoriesAndLabelsDatabase : AddressableSingletonScriptableObject<SpritesCategoriesAndLabelsDatabase>
{
    [SerializeField] private SerializableHashSet<string> allPossibleLabels = new();
    [SerializeField] private SerializableHashSet<string> allPossibleCategories = new();
    [SerializeField] private SpritesCategoriesAndLabels spritesLabelsAndCategories = new();

    public void PopulateCategoriesAndLabels(SpriteLibraryAsset spriteLibrary, string assetPath)
    {
        foreach (var categoryName in spriteLibrary.GetCategoryNames())
        {
            allPossibleCategories.Add(categoryName);

            foreach (var labelName in spriteLibrary.GetCategoryLabelNames(categoryName))
            {
                allPossibleLabels.Add(labelName);

                SpriteCategoryData spriteCategoryData = new SpriteCategoryData();

                spriteCategoryData.categoryName = categoryName;
                // The identifier is the last segment of assetPath; for example, a path ending in
                // /Hero.asset gives Hero.asset.
                var splittedStrings = assetPath.Split('/');
                var identifier = splittedStrings[splittedStrings.Length - 1];
                spriteCategoryData.identifier = identifier;

                var hashedLabel = StringToHash(labelName);

                if (spritesLabelsAndCategories.ContainsKey(hashedLabel))
                {
                    HashSet<SpriteCategoryData> categoryInstances = spritesLabelsAndCategories[hashedLabel].category;

                    // A label already recorded under the same category name is not added again,
                    // even if it comes from a different asset.
                    bool shouldAdd = true;
                    foreach(var instance in categoryInstances)
                    {
                        if(instance.categoryName == categoryName)
                        {
                            shouldAdd = false;
                            break;
                        }
                    }

                    if(shouldAdd)
                    {
                        categoryInstances.Add(spriteCategoryData);
                    }
                }
                else
                {
                    SpriteLabelData spriteLabelData = new SpriteLabelData(labelName);
                    spriteLabelData.category.Add(spriteCategoryData);
                    spritesLabelsAndCategories[StringToHash(labelName)] = spriteLabelData;
                }              
            }
        }
    }

    public RetrievalResult RetrieveCategoryFromLabelHash(float labelHashFloat, out IEnumerator<SpriteCategoryData> categoryData)
    {
        var labelHash = ConvertFloatToInt(labelHashFloat);

        if(!spritesLabelsAndCategories.ContainsKey(labelHash))
        {
            categoryData = null;
            return RetrievalResult.InvalidKey;
        }

        var spriteLabelData = spritesLabelsAndCategories[labelHash];
        categoryData = spriteLabelData.category.GetEnumerator();

        // More than one category for a label returns Duplicates, but categoryData still enumerates
        // all of them; an unknown key returns InvalidKey with a null enumerator.
        if(spriteLabelData.category.Count > 1)
        {
            return RetrievalResult.Duplicates;
        }
        else
        {
            return RetrievalResult.Success;
        }
    }

    public enum RetrievalResult
    {
        Success,
        InvalidKey,
        Duplicates
    }

    [Serializable]
    public struct SpriteLabelData
    {
        public string name;
        public HashSet<SpriteCategoryData> category;

        public SpriteLabelData(string _name)
        {
            name = _name;
            category = new HashSet<SpriteCategoryData>();
        }
    }

    [Serializable]
    class SpritesCategoriesAndLabels : UnitySerializedDictionary<int, SpriteLabelData> { }

    [System.Serializable]
    public struct SpriteCategoryData
    {
        public string categoryName;
        public string identifier;
        public string hierarchyPath;
    }

    /// <summary>
    /// Only the label index is emptied; allPossibleLabels and allPossibleCategories keep their
    /// entries.
    /// </summary>
    public void ClearCategoriesAndLabels()
    {
        spritesLabelsAndCategories.Clear();
    }

    /// <summary>
    /// Reinterprets the float's bits as an int without numeric conversion; ConvertIntToFloat does
    /// the reverse.
    /// </summary>
    unsafe internal int ConvertFloatToInt(float f)
    {
        int* p = (int*)&f;
        return *p;
    }

    unsafe internal float ConvertIntToFloat(int f)
    {
        float* p = (float*)&f;
        return *p;
    }

    private int StringToHash(string value)
    {
        var hash = BitConverter.GetBytes(Animator.StringToHash(value));
        // On little-endian systems byte 3 holds the sign bit and the top seven exponent bits;
        // turning 0xff into 0xfe there keeps the exponent field below all ones, so the key read as
        // a float by ConvertIntToFloat is never NaN or infinity.
        var position = BitConverter.IsLittleEndian ? 3 : 1;

        if (hash[position] == 0xff)
        {
            hash[position]--;
        }

        return BitConverter.ToInt32(hash, 0);
    }
}
