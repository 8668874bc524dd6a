/*
 * Base skin with empty virtual hooks that subclasses override to apply data.
 */
using ProjectStar.Data;
using UnityEngine;

public class UnitSkin : MonoBehaviour
{
    public virtual void ChangeSkin(UnitSkinData data)
    {

    }

    protected virtual void OnSkinChanged()
    {

    }
}
