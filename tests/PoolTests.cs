// Issue 8, item 3: the pools reuse what is returned and grow when empty.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests : GameTest {
	/// <summary>
	/// Logs each pool hook in call order, so tests can check which ran and which ran last.
	/// </summary>
	public class Hooked : MonoBehaviour, IPooleableItem {
		public readonly List<string> calls = new List<string>();
		public void OnInitialized() { calls.Add("initialized"); }
		public void OnRetrieved() { calls.Add("retrieved"); }
		public void OnReturned() { calls.Add("returned"); }
	}

	/// <summary>
	/// The pool starts with one copy. Get hands it out active under the parent, with the parent's
	/// layer 5 applied to its child too, and leaves Count at 0; a second Get grows the pool. Return
	/// deactivates the copy and resets its localScale from 3 back to one, and the next Get hands
	/// back that same object. Returning both copies leaves Count at 2.
	/// </summary>
	[Fact]
	public void GameObjectPool_ReusesReturnedCopiesAndGrowsWhenEmpty() {
		var parent = Kit.Node("Parent");
		parent.layer = 5;
		var prefab = Kit.Node("Prefab");
		Kit.Node("Child", prefab.transform);
		IPool<GameObject> pool = new GameObjectPool(parent.transform, prefab, true, 1);
		Assert.Equal(1, pool.Count);
		GameObject first = pool.Get();
		Assert.True(first.activeSelf);
		Assert.Same(parent.transform, first.transform.parent);
		Assert.Equal(5, first.transform.GetChild(0).gameObject.layer);
		Assert.Equal(0, pool.Count);

		GameObject second = pool.Get();
		Assert.NotSame(first, second);
		first.transform.localScale = Vector3.one * 3;
		pool.Return(first);
		Assert.False(first.activeSelf);
		Assert.Equal(Vector3.one, first.transform.localScale);
		Assert.Same(first, pool.Get());
		pool.Return(new List<GameObject> { first, second });
		Assert.Equal(2, pool.Count);
	}

	/// <summary>
	/// Two AudioSources are added up front, and a third Get adds a third to the same holder; a
	/// returned source is the next one handed out. A StepRotate is enabled when got, so 0.15 s
	/// turns it, and disabled when returned, so its z angle stays unchanged over the next 0.5 s.
	/// </summary>
	[Fact]
	public void ComponentAndMonoBehaviourPools_AddComponentsAndSwitchThemOnAndOff() {
		var holder = Kit.Node("Holder");
		IPool<AudioSource> sources = new ComponentPool<AudioSource>(holder, 2);
		Assert.Equal(2, holder.GetComponents<AudioSource>().Length);
		AudioSource a = sources.Get(), b = sources.Get(), c = sources.Get();
		Assert.Equal(3, holder.GetComponents<AudioSource>().Length);
		sources.Return(c);
		Assert.Same(c, sources.Get());

		IPool<StepRotate> rotators = new MonoBehaviourPool<StepRotate>(holder, 1);
		var rotator = rotators.Get();
		Assert.True(rotator.enabled);
		Player.RunSeconds(0.15f);
		float turned = rotator.transform.localRotation.eulerAngles.z;
		Assert.NotEqual(0f, turned);
		rotators.Return(rotator);
		Assert.False(rotator.enabled);
		Player.RunSeconds(0.5f);
		Assert.Equal(turned, rotator.transform.localRotation.eulerAngles.z);
	}

	/// <summary>
	/// Root stays inactive while the pool's prefab and initialSize are set, so no Unity callback of
	/// the pool runs before they are in place. The prefab is then moved under a separate inactive
	/// node, so it stays inactive when Root is activated.
	/// </summary>
	PooleableBehaviour Pool<T>(int size) where T : Component {
		var root = Kit.Node("Root", null, false);
		var prefab = Kit.Node("Item", root.transform);
		prefab.AddComponent<T>();
		var pool = Program.Set(Kit.Node("Pool", root.transform).AddComponent<PooleableDataBehaviour>(), "prefab", prefab, "initialSize", size);
		prefab.transform.SetParent(Kit.Node("Prefabs", null, false).transform, true);
		root.SetActive(true);
		return pool;
	}

	/// <summary>
	/// With size 2, both items exist and have received OnInitialized before any Get. A third Get
	/// adds a third child, and OnItemRetrieved sees the items in the order they were got. Return
	/// deactivates the item and calls OnReturned; Clear empties the used list but leaves all three
	/// children in place.
	/// </summary>
	[Fact]
	public void PooleableBehaviour_HandsOutItemsWithTheirHooksAndTakesThemBack() {
		PooleableBehaviour pool = Pool<Hooked>(2);
		Assert.True(pool.Initialized);
		Assert.Equal(2, pool.transform.childCount);
		Assert.All(pool.GetComponentsInChildren<Hooked>(true), h => Assert.Equal(new[] { "initialized" }, h.calls));

		var got = new List<GameObject>();
		pool.OnItemRetrieved += (s, go) => got.Add(go);
		Hooked one = pool.Get<Hooked>(), two = pool.Get<Hooked>(), three = pool.Get<Hooked>();
		Assert.Equal(3, pool.UsedItemCount);
		Assert.Equal(3, pool.transform.childCount);
		Assert.Equal(new[] { one, two, three }, pool.GetUsedItems<Hooked>());
		Assert.Equal(new[] { one.gameObject, two.gameObject, three.gameObject }, got);
		Assert.Equal("retrieved", one.calls.Last());

		pool.Return(two);
		Assert.False(two.gameObject.activeSelf);
		Assert.Equal("returned", two.calls.Last());
		pool.Clear();
		Assert.Equal(0, pool.UsedItemCount);
		Assert.Equal(3, pool.transform.childCount);
	}

	/// <summary>
	/// Load uses one item per datum, in order, and raises OnItemLoaded for each. Loading a single
	/// culture leaves one used item holding the first culture, while the item no longer used is
	/// inactive with Data null; items is the earlier list of two.
	/// </summary>
	[Fact]
	public void PooleableDataBehaviour_LoadsOneItemPerDataAndUnsetsReturnedOnes() {
		var pool = (PooleableDataBehaviour)Pool<BetterScrollItem<CultureData>>(1);
		var loadedItems = 0;
		pool.OnItemLoaded += (s, go) => loadedItems++;
		var cultures = new[] { new CultureData("es-ES"), new CultureData("en-GB") };
		pool.Load<BetterScrollItem<CultureData>, CultureData>(cultures);
		List<BetterScrollItem<CultureData>> items = pool.GetUsedItems<BetterScrollItem<CultureData>>();
		Assert.Equal(cultures, items.Select(i => i.Data));
		Assert.Equal(2, loadedItems);

		pool.Load<BetterScrollItem<CultureData>, CultureData>(cultures.Take(1));
		Assert.Same(cultures[0], pool.GetUsedItems<BetterScrollItem<CultureData>>().Single().Data);
		Assert.Null(items.Single(i => !i.gameObject.activeSelf).Data);
	}

	/// <summary>
	/// The click clip lasts 0.5 s, so with both flags set the source is still out at 0.4 s and has
	/// been taken back, running the callback, by 0.6 s. Get(false, false) hands back the same
	/// source, and it is still counted as used after 1 s.
	/// </summary>
	[Fact]
	public void AudioClipPool_PlaysAClipAndTakesItBackWhenItEnds() {
		var root = Kit.Node("Root", null, false);
		var pool = Program.Set(Kit.Node("Sounds", root.transform).AddComponent<AudioClipPool>(), "audioClip", Resources.Load<AudioClip>("sounds/click"), "initialSize", 1);
		root.SetActive(true);
		bool returned = false;
		AudioSource source = pool.Get(true, true, () => returned = true);
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.clip.length, 3);
		Assert.Equal(1, pool.UsedItemCount);
		Player.RunSeconds(0.4f);
		Assert.False(returned);
		Player.RunSeconds(0.2f);
		Assert.True(returned);
		Assert.Equal(0, pool.UsedItemCount);
		Assert.False(source.gameObject.activeSelf);

		AudioSource kept = pool.Get(false, false);
		Assert.Same(source, kept);
		Player.RunSeconds(1f);
		Assert.Equal(1, pool.UsedItemCount);
	}

	/// <summary>
	/// Returning early must cancel the return the first Get left waiting; otherwise that return
	/// would take back the second item within 0.6 s, even though that item was got without a
	/// waiting return.
	/// </summary>
	[Fact]
	public void AudioClipPool_AnEarlyReturnCancelsTheWaitingReturn() {
		var root = Kit.Node("Root", null, false);
		var pool = Program.Set(Kit.Node("Sounds", root.transform).AddComponent<AudioClipPool>(), "audioClip", Resources.Load<AudioClip>("sounds/click"), "initialSize", 1);
		root.SetActive(true);
		pool.Return(pool.Get());
		pool.Get(true, false);
		Player.RunSeconds(0.6f);
		Assert.Equal(1, pool.UsedItemCount);
	}
}
