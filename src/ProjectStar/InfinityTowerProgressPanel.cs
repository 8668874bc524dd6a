/*
 * Shows a number in the waves-cleared text; both a direct UpdateValue call and newly set display
 * data write that field, and linking registers the panel on its GUI entity.
 */
using TMPro;
using UnityEngine;

namespace ProjectStar
{
    public class InfinityTowerProgressPanel : UIPanelDynamicData<int>
    {
        public TMP_Text wavesClearedText;
        public TMP_Text distanceUnitText;

        protected override void Link(GUIEntity entity)
        {
            base.Link(entity);
            GetLinkedEntity().AddInfinityTowerProgressPanel(this);
        }

        public void UpdateValue(int newValue)
        {
            wavesClearedText.text = newValue.ToString();
        }

        protected override void OnDisplayDataSet()
        {
            wavesClearedText.text = cachedDisplayData.ToString();
        }
    }
}
