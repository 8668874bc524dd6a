/*
 * Unique View component keeping the camera stack entries for zone, ship and multiplayer so each
 * can be popped later. TitleScreenInitializerBehaviour pops the ship entries.
 */
using Entitas;

[Dalnorio.Attributes.View()]
[Entitas.CodeGeneration.Attributes.Unique()]
public class CurrentCameraInfoComponent : Entitas.IComponent
{
    public CameraFovStackInfo zoneFovInfo;
    public CameraOffsetStackInfo zoneOffsetInfo;
    public CameraRotationStackInfo zoneRotationInfo;
    
    public CameraFovStackInfo shipFovInfo;
    public CameraOffsetStackInfo shipOffsetInfo;
    public CameraRotationStackInfo shipRotationInfo;
    
    public CameraFovStackInfo multiplayerFovInfo;
    public CameraOffsetStackInfo multiplayerOffsetStackInfo;
}
