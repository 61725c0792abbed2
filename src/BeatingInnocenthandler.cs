/// <summary>
/// Runs the intro cut scene of its level.
/// </summary>
public class BeatingInnocenthandler : CutSceneHandler<BeatingInnocenthandler> { }
