/*
 * Serializable holders that pair a shader property name with a colour, float, vector or bool value
 * and the integer property ID Unity derives from that name. Each constructor stores the name and
 * value and then caches the ID. If key is changed later, ID stays stale until CachePropertyID runs
 * again.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ShaderAttributeInfo
{
    public abstract class ShaderBaseAttributeInfo<T>
    {
        public T value;
        public string key;
        public int ID;

        /// <summary>
        /// Must run after key is set. Shader.PropertyToID maps the name to the integer ID that
        /// Unity's material and shader setters accept in place of the string.
        /// </summary>
        public void CachePropertyID()
        {
            ID = Shader.PropertyToID(key);
        }
    }

    [Serializable]
    public class ShaderColorInfo : ShaderBaseAttributeInfo<Color>
    {
        public ShaderColorInfo(string keyValue, Color inputValue)
        {
            key = keyValue;
            value = inputValue;

            CachePropertyID();
        }
    }

    [Serializable]
    public class ShaderFloatInfo : ShaderBaseAttributeInfo<float>
    {
        public ShaderFloatInfo(string keyValue, float inputValue)
        {
            key = keyValue;
            value = inputValue;

            CachePropertyID();
        }
    }

    [Serializable]
    public class ShaderVector4Info : ShaderBaseAttributeInfo<Vector4>
    {
        public ShaderVector4Info(string keyValue, Vector4 inputValue)
        {
            key = keyValue;
            value = inputValue;

            CachePropertyID();
        }
    }

    [Serializable]
    public class ShaderBoolKeywordInfo : ShaderBaseAttributeInfo<bool>
    {
        public ShaderBoolKeywordInfo(string keyValue, bool inputValue)
        {
            key = keyValue;
            value = inputValue;

            CachePropertyID();
        }
    }
}
