/*
 * Checks how Core routes button events and messages to its subclasses. Probe records each callback
 * as the event plus the function that GetFunc gives for the sending object, so each entry shows
 * which mapping was used. Button spawns two cores that share one button under different functions,
 * then runs one frame so that _Start fires before the test sends events. The tests cover routing
 * to each core, inactive cores, changes to the mapping, lookup by function and button deletion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests
{
    public class Probe : Core
    {
        public List<string> got = new List<string>();
        /// <summary>
        /// Entries read "event function", for example "click play".
        /// </summary>
        void Note(GameObject o, string e) { got.Add(e + " " + GetFunc(o)); }
        public override void _Start(GameObject o) { Note(o, "start"); }
        public override void _OnClick(GameObject o) { Note(o, "click"); }
        public override void _OnDoubleClick(GameObject o) { Note(o, "double"); }
        public override void _OnPress(GameObject o, bool p) { Note(o, "press" + p); }
        public override void _OnHover(GameObject o, bool p) { Note(o, "hover" + p); }
        public override void _OnDrag(GameObject o, Vector2 d) { Note(o, "drag" + d.x); }
        public override void _OnDragOver(GameObject o) { Note(o, "over"); }
        public override void _OnDragOut(GameObject o) { Note(o, "out"); }
        public override void _ReciveMessage(string f, int from) { got.Add(f + " " + from); }
    }

    /// <summary>
    /// The buttons and functions lists pair up by index, so functions[i] belongs to buttons[i].
    /// </summary>
    static Probe Make(int n, List<GameObject> buttons, params string[] funcs)
    {
        Probe p = new GameObject("Core " + n).AddComponent<Probe>();
        p.number = n;
        p.buttons = buttons;
        p.functions = funcs.ToList();
        return p;
    }

    static GameObject Button(out Probe one, out Probe two)
    {
        Engine.Reset();
        GameObject b = null;
        Probe p1 = null, p2 = null;
        Engine.Spawn(() =>
        {
            b = new GameObject("B");
            p1 = Make(1, new List<GameObject> { b }, "play");
            p2 = Make(2, new List<GameObject> { b }, "stop");
        });
        // This frame runs _Start, which is why every list begins with "start play" or "start
        // stop".
        Engine.Frame();
        one = p1;
        two = p2;
        return b;
    }

    [Fact]
    public void ButtonEventsReachEachCoreUnderItsFunction()
    {
        GameObject b = Button(out Probe one, out Probe two);
        b.SendMessage("OnPress", true);
        b.SendMessage("OnClick");
        b.SendMessage("OnDoubleClick");
        b.SendMessage("OnHover", false);
        b.SendMessage("OnDrag", new Vector2(2, 0));
        b.SendMessage("OnDragOver");
        b.SendMessage("OnDragOut");
        string[] events = { "start", "pressTrue", "click", "double", "hoverFalse", "drag2", "over", "out" };
        Assert.Equal(events.Select(e => e + " play"), one.got);
        Assert.Equal(events.Select(e => e + " stop"), two.got);
        // While its object is inactive, core one misses the click. It hears the next one again
        // once reactivated.
        one.gameObject.SetActive(false);
        b.SendMessage("OnClick");
        one.gameObject.SetActive(true);
        b.SendMessage("OnClick");
        Assert.Equal(events.Select(e => e + " play").Append("click play"), one.got);
    }

    [Fact]
    public void AssociationsAndMessagesAreKeptPerCore()
    {
        GameObject b = Button(out Probe one, out Probe two);
        one.Associate(b, "rewind");
        Assert.Equal("rewind", one.GetFunc(b));
        // After DeAssociate, SetFunc on the same core changes nothing and logs "This Button isnt
        // Assosiated". GetFunc then gives "" and the core gets no more clicks.
        one.DeAssociate(b);
        one.SetFunc(b, "again");
        two.SetFunc(b, "pause");
        b.SendMessage("OnClick");
        // Delivered to core 2 and recorded with sender 1, as "hi 1".
        one._SendMessege("hi", 1, 2);
        Assert.Equal(new[] { "start play" }, one.got);
        Assert.Equal(new[] { "click pause", "hi 1" }, two.got.Skip(1));
        Assert.Equal("", one.GetFunc(b));
        Assert.True(Host.Logged("This Button isnt Assosiated"));
    }

    [Fact]
    public void ButtonsPastTheFunctionsGetNoNameAndDeletingMovesTheLast()
    {
        Engine.Reset();
        GameObject[] g = new GameObject[4];
        Probe p = null;
        Engine.Spawn(() =>
        {
            for (int i = 0; i < 4; i++) g[i] = new GameObject("B" + i);
            // Four buttons but three functions, so the last button gets "" and the two "x" buttons
            // sit at indexes 0 and 2.
            p = Make(1, g.ToList(), "x", "y", "x");
        });
        Assert.Equal(new[] { 0, 2 }, p.GetObjByFunc("x").Select(l => l.index));
        Assert.Same(g[3], p.GetObjByFunc("").Single().GO);
        Assert.Empty(p.GetObjByFunc("z"));
        // Deleting index 0 moves the last button into its place, giving [g3, g1, g2]. Index 9 is
        // out of range and changes nothing. Deleting g[2] leaves [g3, g1].
        p.DelButton(0);
        p.DelButton(9);
        p.DelButton(g[2]);
        Assert.Equal(new[] { g[3], g[1] }, p.buttons);
    }
}
