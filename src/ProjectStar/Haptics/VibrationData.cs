/*
 * Serializable container that pairs one rotational and one linear vibration data object, both
 * created on construction.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace ProjectStar.Haptics {
  [Serializable]
  public class VibrationData {
    public VibrationRotationalData rotationalData = new VibrationRotationalData();
    public VibrationLinearData linearData = new VibrationLinearData();

  }
}
