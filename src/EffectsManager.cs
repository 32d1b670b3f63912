using UnityEngine;

/// <summary>
/// No renderer here: it logs the effects.
/// </summary>
public class EffectsManager : LocalSingletonBehaviour<EffectsManager>
{
    public void SuccessOrder(ClientController client, int sum)
    {
        Debug.Log(string.Format("{0}: +{1}", client.name, sum));
    }
}
