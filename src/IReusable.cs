/// <summary>
/// Interface requiring a pair of parameterless spawn and unspawn callbacks.
/// </summary>
public interface IReusable
{
	void OnSpawn();

	void OnUnspawn();
}
