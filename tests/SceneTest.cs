using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Every test starts from an empty scene, time 0, no prefs and an unpaid store.
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Host.Reset ();
		Store.paid = false;
	}
}
