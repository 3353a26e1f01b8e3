/// <summary>
/// A distinct type that takes all of its behaviour from JobBuildingBarterTrain unchanged.
/// </summary>
public class JobLogging : JobBuildingBarterTrain 
{
}
