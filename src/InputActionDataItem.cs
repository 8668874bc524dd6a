/*
 * Pairs a Rewired action id and axis range with the localized label for that binding, which can be
 * rebuilt from an action name.
 */
using System;
using ProjectStar.Localization;
using Rewired;

[Serializable]
public struct InputActionDataItem
{
    [ActionIdProperty(typeof(RewiredConsts.Action))]
    public int actionId;

    public AxisRange axisRange;
    public LocalizedString localizationDetails;

    public void PopulateLocalizationDetails(string actionName)
    {
        localizationDetails = new LocalizedString(actionName);
    }
}
