/// <summary>
/// Runs the intro cut scene of its level.
/// </summary>
public class RoofTopFireHandler : CutSceneHandler<RoofTopFireHandler> { }
