// Issue 8, item 4: list adapters, the recycling scroll view with its drag-out cursors and drops, the
// snapping scroll view and the drag enabler.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VirtualScrollRect;
using Xunit;

/// <summary>
/// Component tests for list UI: a filtered list adapter, a recycling scroll view with drag-out
/// cursors and drops, a snapping scroll view and a drag enabler. Each test builds its objects under
/// the inactive canvas made in the constructor, with inspector fields set through Program.Set. It
/// then turns the canvas on and drives frames through Player. Row, with a fixed 100×40 size, is the
/// data; RowItem, RowCursor and RowDrop close the generic item, cursor and drop types over it.
/// Scroll and Horizontal build the two kinds of scroll view, Pool gives them prefab pools, and
/// Shown reads back which rows the recycled views hold.
/// </summary>
public class ListTests : GameTest {
	/// <summary>
	/// Every row reports the same 100×40 size, matching the prefab size Pool gives each view, so
	/// each row is 40 high.
	/// </summary>
	public class Row : ISizeableItem {
		public int N;
		public Vector2 Size { get { return new Vector2(100, 40); } }
	}
	public class RowItem : ScrollCursorItem<RowCursor, RowDrop, Row> { }
	public class RowCursor : BetterScrollRectCursor<RowDrop, Row> { }
	public class RowDrop : BetterScrollRectDrop<Row> { }

	/// <summary>
	/// Both roots start inactive; prefabs stays so, which keeps the templates under it from running
	/// while copies are made from them.
	/// </summary>
	readonly GameObject canvas, prefabs;
	/// <summary>
	/// Rows numbered 0 to 9 in order; Scroll hands this very list to its adapter, while the first
	/// test gives its adapter a copy.
	/// </summary>
	readonly List<Row> rows = Enumerable.Range(0, 10).Select(n => new Row { N = n }).ToList();

	public ListTests() {
		// The canvas stays inactive while a test builds under it, so components get their fields
		// before they wake; each test turns it on once everything is set.
		canvas = Kit.Node("Canvas", null, false);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<EventSystem>();
		((RectTransform)canvas.transform).sizeDelta = new Vector2(1000, 1000);
		prefabs = Kit.Node("Prefabs", null, false);
	}

	/// <summary>
	/// Makes a 100×40 prefab holding T under the inactive prefabs root, and a PooleableBehaviour on
	/// the canvas that puts its copies into container.
	/// </summary>
	PooleableBehaviour Pool<T>(string name, Transform container) where T : Component {
		var prefab = Kit.Node(name, prefabs.transform);
		((RectTransform)prefab.transform).sizeDelta = new Vector2(100, 40);
		prefab.AddComponent<T>();
		return Program.Set(Kit.Node(name + "Pool", canvas.transform).AddComponent<PooleableBehaviour>(), "prefab", prefab, "container", container);
	}

	/// <summary>
	/// Reads the N of the row bound to each view the adapter counts, in view order, so the result
	/// shows which window of data is on screen after recycling.
	/// </summary>
	int[] Shown(BaseAdapter adapter) {
		return Enumerable.Range(0, adapter.ChildCount).Select(i => adapter.GetView(i).GetComponent<RowItem>().Data.N).ToArray();
	}

	[Fact]
	public void FilteredListAdapter_FiltersAddsRemovesAndSorts() {
		// A copy, so the rows added and removed here leave the shared list untouched.
		var adapter = new FilteredListAdapter<Row>(canvas.transform, rows.ToList());
		int changes = 0, added = 0, removed = 0;
		adapter.OnDataChanged += a => changes++;
		adapter.OnItemAdded += a => added++;
		adapter.OnItemRemoved += a => removed++;

		// Trace: the even filter leaves 0, 2, 4, 6, 8; 11 is stored but filtered out (GetRaw finds
		// it, Get doesn't), 12 passes, giving 6; after AddRange and removing row 0, the even rows
		// are 2, 4, 6, 8, 12, 14.
		adapter.SetFilter(r => r.N % 2 == 0);
		Assert.Equal(new[] { 0, 2, 4, 6, 8 }, Enumerable.Range(0, adapter.DataCount).Select(i => adapter.Get(i).N));
		adapter.Add(new Row { N = 11 });
		adapter.Add(new Row { N = 12 });
		Assert.Equal(6, adapter.DataCount);
		Assert.Equal(11, adapter.GetRaw(r => r.N == 11).N);
		Assert.Null(adapter.Get(r => r.N == 11));
		adapter.AddRange(new[] { new Row { N = 13 }, new Row { N = 14 } });
		adapter.Remove(adapter.Get(0));
		Assert.Equal(new[] { 2, 4, 6, 8, 12, 14 }, Enumerable.Range(0, adapter.DataCount).Select(i => adapter.Get<Row>(i).N));

		// The descending order holds for the filtered rows and, once the filter is cleared, for
		// all 13 stored ones (ten, plus 11 to 14, less 0), so 14 stays first.
		adapter.SetSortComparison((a, b) => b.N.CompareTo(a.N));
		Assert.Equal(14, adapter.Get(0).N);
		adapter.SetFilter(null);
		Assert.Equal(13, adapter.DataCount);
		Assert.Equal(14, adapter.Get(0).N);
		// Only the two single Add calls count as added: AddRange raises no OnItemAdded here.
		Assert.Equal(new[] { 2, 1, 6 }, new[] { added, removed, changes });
		adapter.Clear();
		Assert.Equal(0, adapter.DataCount);
		// Refiltering an empty adapter stays empty rather than failing.
		adapter.UpdateFilter();
		Assert.Equal(0, adapter.DataCount);
	}

	/// <summary>
	/// Builds Scroll/Viewport/Content with a vertical layout that sizes the content to its rows,
	/// wires the pools, activates the canvas, then binds the adapter and runs one frame so layout
	/// and views exist.
	/// </summary>
	BetterScrollRect Scroll(out FilteredListAdapter<Row> adapter, out BetterScrollRectCursorManager cursors, bool loop = false) {
		var scroll = Kit.Node("Scroll", canvas.transform);
		var viewport = Kit.Node("Viewport", scroll.transform);
		var content = Kit.Node("Content", viewport.transform);
		content.AddComponent<VerticalLayoutGroup>();
		content.AddComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		var rect = Program.Set(scroll.AddComponent<BetterScrollRect>(), "content_", content.transform, "viewport_", viewport.transform, "horizontal_", false, "itemPool", Pool<RowItem>("Item", content.transform), "loop", loop);
		cursors = Program.Set(scroll.AddComponent<BetterScrollRectCursorManager>(), "cursorPool", Pool<RowCursor>("Cursor", canvas.transform), "dropPool", Pool<RowDrop>("Drop", canvas.transform));
		canvas.SetActive(true);
		adapter = new FilteredListAdapter<Row>(content.transform, rows);
		rect.Init(adapter);
		Player.Frame();
		return rect;
	}

	[Fact]
	public void BetterScrollRect_ShowsWhatFitsPlusTwoAndRecyclesWhenTheDataChanges() {
		FilteredListAdapter<Row> adapter;
		BetterScrollRectCursorManager cursors;
		Scroll(out adapter, out cursors);
		// Only five views are made for ten rows; further rows are shown by rebinding these views
		// as the list moves.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Shown(adapter));

		adapter.SetFilter(r => r.N >= 7);
		Assert.Equal(new[] { 7, 8, 9 }, Shown(adapter));
		// With three rows left, all five views stay under the content: the adapter counts only the
		// bound ones, and the spare views are kept for reuse.
		Assert.Equal(5, adapter.GetView(0).transform.parent.childCount);
		adapter.SetFilter(r => r.N < 2);
		Assert.Equal(new[] { 0, 1 }, Shown(adapter));
		// Shrinking the data puts the content back at the top.
		Assert.Equal(Vector2.zero, ((RectTransform)adapter.GetView(0).transform.parent).anchoredPosition);
		adapter.SetFilter(null);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Shown(adapter));

		var item = adapter.GetView(1).GetComponent<RowItem>();
		// Updating a row rebinds the view already showing it instead of making a new one.
		adapter.UpdateItem(rows[1]);
		Assert.Same(rows[1], item.Data);
	}

	[Fact]
	public void BetterScrollRect_ASlowDragScrollsOnThroughTheRows() {
		FilteredListAdapter<Row> adapter;
		BetterScrollRectCursorManager cursors;
		BetterScrollRect scroll = Scroll(out adapter, out cursors);
		var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		scroll.OnBeginDrag(data);
		// y rises in steps of 2 up to 200; first holds the first row shown after the previous
		// step, so any step that shows an earlier row fails, and the drag ends on the last window,
		// 5 to 9.
		for (int y = 2, first = 0; y <= 200; y += 2, first = Shown(adapter)[0]) {
			data.position = new Vector2(0, y);
			scroll.OnDrag(data);
			Player.Frame();
			Assert.True(Shown(adapter)[0] >= first, "the rows stepped back at " + y);
		}
		scroll.OnEndDrag(data);
		Assert.Equal(new[] { 5, 6, 7, 8, 9 }, Shown(adapter));
	}

	[Fact]
	public void BetterScrollRect_InLoopModeScrollsPastTheEndAndBack() {
		FilteredListAdapter<Row> adapter;
		BetterScrollRectCursorManager cursors;
		BetterScrollRect scroll = Scroll(out adapter, out cursors, true);
		var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		scroll.OnBeginDrag(data);
		// Range(50, 100) reversed runs 149 down to 50, so the pointer climbs to 300 and comes back
		// to 100; in loop mode the five views must still hold consecutive rows modulo 10, such as
		// 8, 9, 0, 1, 2.
		foreach (int y in Enumerable.Range(1, 150).Concat(Enumerable.Range(50, 100).Reverse())) {
			data.position = new Vector2(0, 2 * y);
			scroll.OnDrag(data);
			Player.Frame();
		}
		int[] shown = Shown(adapter);
		Assert.Equal(Enumerable.Range(shown[0], 5).Select(n => n % 10), shown);
	}

	[Fact]
	public void ScrollCursorItem_DraggedOutOfTheListDropsItsData() {
		FilteredListAdapter<Row> adapter;
		BetterScrollRectCursorManager cursors;
		BetterScrollRect scroll = Scroll(out adapter, out cursors);
		var dropped = new List<RowDrop>();
		// Records every drop taken from the drop pool during the drags.
		Program.Get<PooleableBehaviour>(cursors, "dropPool").OnItemRetrieved += (s, go) => dropped.Add(go.GetComponent<RowDrop>());
		// Row 0's corners before the drag; the middle of corners 0 and 2 is its centre, which the
		// drop should keep, 500 lower.
		var corners = new Vector3[4];
		((RectTransform)adapter.GetView(0).transform).GetWorldCorners(corners);

		// Player.Execute returns an empty string on success; a 500-pixel drag down out of the list
		// leaves one drop holding row 0, returns the cursor to its pool and leaves the scroll
		// enabled.
		Assert.Equal("", Player.Execute("drag Canvas/Scroll/Viewport/Content/Item(Clone) 0 -500"));
		RowDrop drop = dropped.Single();
		Assert.Same(rows[0], drop.Data);
		Assert.Equal((corners[0].y + corners[2].y) / 2 - 500, drop.transform.localPosition.y, 2);
		Assert.Equal(0, Program.Get<PooleableBehaviour>(cursors, "cursorPool").UsedItemCount);
		Assert.True(scroll.IsEnabled);

		// A 10-pixel drag that stays in the list makes no second drop.
		Assert.Equal("", Player.Execute("drag Canvas/Scroll/Viewport/Content/Item(Clone) 0 10"));
		Assert.Single(dropped);
	}

	/// <summary>
	/// A plain horizontal ScrollRect whose content lays its pages side by side and widens to fit
	/// them.
	/// </summary>
	ScrollRect Horizontal(string name, int items) {
		var scroll = Kit.Node(name, canvas.transform);
		var content = Kit.Node("Content", scroll.transform);
		content.AddComponent<HorizontalLayoutGroup>();
		content.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		for (int i = 0; i < items; i++) Kit.Node("Page" + i, content.transform);
		return Program.Set(scroll.AddComponent<ScrollRect>(), "content_", content.transform, "vertical_", false);
	}

	[Fact]
	public void SnapScrollRect_SnapsToTheNearestItemAndFlicksToTheNext() {
		var snap = Horizontal("Snap", 5).gameObject.AddComponent<SnapScrollRect>();
		var centered = new List<int>();
		snap.OnItemCentered += i => centered.Add(i);
		canvas.SetActive(true);
		Player.Frame();
		ScrollRect scroll = snap.GetComponent<ScrollRect>();
		Assert.Equal(5, snap.ItemCount);

		// The out-of-range SnapTo(9) adds nothing to centered; after 1.1 seconds the move to 0 has
		// finished.
		snap.SnapTo(9);
		snap.SnapTo(0);
		Player.RunSeconds(1.1f);
		Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
		// With five pages the snap points are 0, 0.25, 0.5, 0.75, 1; a 130-pixel drag lands on the
		// next page, and even a 30-pixel flick moves one more.
		Assert.Equal("", Player.Execute("drag Canvas/Snap -130 0"));
		Assert.Equal(0.25f, scroll.horizontalNormalizedPosition, 3);
		Assert.Equal("", Player.Execute("drag Canvas/Snap -30 0"));
		Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
		Assert.Equal(new[] { 0, 1, 2 }, centered);
	}

	[Fact]
	public void ScrollRectDragEnabler_LetsAnAxisScrollOnlyWhenTheContentOverflows() {
		// With a single page nothing overflows, so the enabler turns both axes off; a second page
		// overflows only horizontally, turning that axis back on.
		ScrollRect scroll = Horizontal("Pages", 1);
		scroll.vertical = true;
		scroll.gameObject.AddComponent<ScrollRectDragEnabler>();
		canvas.SetActive(true);
		Player.RunSeconds(0.1f);
		Assert.False(scroll.horizontal || scroll.vertical);

		Kit.Node("Page1", scroll.content);
		Player.RunSeconds(0.1f);
		Assert.True(scroll.horizontal);
		Assert.False(scroll.vertical);
	}
}
