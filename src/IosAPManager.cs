/*
 * Tracks purchase initialization as a three-step state that Initialize moves from Not to
 * Initializing only once. Purchase calls _purchase directly when the state is Initialized.
 * Otherwise it starts initialization and runs Wainit, a coroutine that waits until the state
 * becomes Initialized.
 */
using System.Collections;
using System.Collections.Generic;
using System.Json;
using UnityEngine;

public class IosAPManager : AppSingleton<IosAPManager>
{
    private enum InitState
    {
        Not,
        Initializing,
        Initialized
    }

    public GameObject Modal;
    public GameObject Close;
    private InitState initState;

    public void Initialize()
    {
        if (initState != InitState.Not) return;
        initState = InitState.Initializing;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public void Purchase(string sku)
    {
        if (initState == InitState.Initialized)
        {
            _purchase(sku);
        }
        else
        {
            Initialize();
            StartCoroutine(Wainit(sku));
        }
    }

    private void _purchase(string sku)
    {
        
    }

    IEnumerator Wainit(string sku)
    {
        yield return new WaitUntil(() => initState == InitState.Initialized);
    }
}
