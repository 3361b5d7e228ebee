/// <summary>
/// Callback type that receives CompetitionData once it has been obtained.
/// </summary>
public delegate void GetCompetitionDataCallback(CompetitionData data);
