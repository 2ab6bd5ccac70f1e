/// <summary>
/// What a GenericPickup does to the money when the player touches it.
/// </summary>
public enum PickupType
{
	IncreaseScore,
	DecreaseScore
}
