using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace ProjectStar.Haptics {
  [Serializable]
  public class VibrationData {
    public VibrationRotationalData rotationalData;
    public VibrationLinearData linearData;

  }
}
