/*
 * Drives single effect, movement and helper scripts on hand-built objects, loading a scene only
 * where a test starts one. Each test checks positions, colours and sizes after a set number of
 * frames or seconds. Beam parts sit below a root carrying BeamParam, so those tests build the root
 * first and hang the parts under it. Expected values assume 60 frames a second, as the 1/60 steps
 * in them show.
 */
using System.Collections.Generic;
using Tween;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    /// <summary>
    /// The base constructor has already wiped the save and reset the static flags. Resetting the
    /// engine here as well gives each test an empty set of objects.
    /// </summary>
    public EffectTests() { Engine.Reset(); }

    /// <summary>
    /// Parents a new named object under another, so a beam part sits below the root that holds the
    /// beam settings.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Fills the root's beam settings so each effect shows in a result: red instead of a default
    /// colour, scale 2 so sizes and ranges double, speed 0.5 and length 8.
    /// </summary>
    static BeamParam Beam(GameObject root)
    {
        BeamParam bp = root.AddComponent<BeamParam>();
        bp.BeamColor = Color.red;
        bp.Scale = 2;
        bp.AnimationSpd = 0.5f;
        bp.MaxLength = 8;
        return bp;
    }

    [Fact]
    public void BeamLineTakesTheRootsBeamSettingsAndGrowsToItsLength()
    {
        GameObject root = new GameObject("Beam");
        Beam(root);
        GameObject line = Child(root, "Line");
        line.transform.position = new Vector3(1, 0, 0);
        LineRenderer lr = line.AddComponent<LineRenderer>();
        BeamLine bl = line.AddComponent<BeamLine>();
        line.AddComponent<GetColor_BeamLine>();
        // After one frame the line's far end is at z 0.5, the animation speed. By the end of one
        // second it reaches MaxLength 8, measured from the line's own position at x 1.
        Engine.Frame();
        Assert.Equal(1f, bl.StartSize);
        Assert.Equal(Color.red, lr.startColor);
        Assert.Equal(1f, lr.startWidth);
        Assert.Equal(0.5f, lr.GetPosition(1).z, 3);
        Engine.Run(1);
        Assert.Equal(new Vector3(1, 0, 0), lr.GetPosition(0));
        Assert.Equal(new Vector3(1, 0, 8), lr.GetPosition(1));

        // A BeamLine with no BeamParam above it keeps its own settings: white, with a far end at z
        // 16 after three seconds.
        GameObject plain = new GameObject("Plain");
        BeamLine own = plain.AddComponent<BeamLine>();
        plain.AddComponent<LineRenderer>();
        plain.AddComponent<GetColor_BeamLine>();
        Engine.Run(3);
        Assert.Equal(Color.white, own.BeamColor);
        Assert.Equal(16f, plain.GetComponent<LineRenderer>().GetPosition(1).z, 3);
    }

    [Fact]
    public void FlashAndParticlesTakeTheBeamColourAndScale()
    {
        GameObject root = new GameObject("Beam");
        Beam(root);
        GameObject flash = Child(root, "Flash");
        SpriteRenderer sr = flash.AddComponent<SpriteRenderer>();
        Light light = flash.AddComponent<Light>();
        light.range = 10;
        flash.AddComponent<GetColor_Flash>();
        GameObject particles = Child(root, "Particles");
        ParticleSystem ps = particles.AddComponent<ParticleSystem>();
        ps.startSize = 1.5f;
        particles.AddComponent<GetColor_Particle>();
        // Scale 2 doubles the light's range from 10 to 20 and the particles' start size from 1.5
        // to 3. All three colours become the root's red.
        Engine.Frame();
        Assert.Equal(Color.red, sr.color);
        Assert.Equal(Color.red, light.color);
        Assert.Equal(20f, light.range);
        Assert.Equal(Color.red, ps.startColor);
        Assert.Equal(3f, ps.startSize);
    }

    [Fact]
    public void ShotLineGrowsAlongTheParentAndThinsOut()
    {
        GameObject parent = new GameObject("Shot");
        parent.transform.position = new Vector3(1, 2, 3);
        parent.transform.localScale = new Vector3(1, 1, 2);
        GameObject child = Child(parent, "Line");
        LineRenderer lr = child.AddComponent<LineRenderer>();
        child.AddComponent<ShotParticle_Scale>();
        // After 11 frames the line runs from the parent's position along z. The expected end is 3
        // + 0.1125 × 2 × 10 = 5.25, where 2 is the parent's z scale. Twelve more frames bring its
        // width to zero.
        Engine.Run(11 / 60f);
        Assert.Equal(new Vector3(1, 2, 3), lr.GetPosition(0));
        Assert.Equal(new Vector3(1, 2, 3 + 0.1125f * 2 * 10), lr.GetPosition(1));
        Assert.True(lr.startWidth > 0);
        Engine.Run(12 / 60f);
        Assert.Equal(0f, lr.startWidth);
    }

    [Fact]
    public void BulletsMoveFifteenASecondAlongTheirOwnAxes()
    {
        GameObject bullet = new GameObject("Bullet");
        // A 90° turn about z carries the up axis onto -x, so after one second at 15 a second the
        // bullet is expected at x -15, y 0. The unturned enemy shot goes 15 straight down.
        bullet.transform.rotation = Quaternion.Euler(0, 0, 90);
        bullet.AddComponent<MoveBullet>();
        GameObject enemyFire = new GameObject("EnemyFire");
        enemyFire.AddComponent<EnemyBulletSpeed>();
        Engine.Run(1);
        Assert.Equal(-15f, bullet.transform.position.x, 1);
        Assert.Equal(0f, bullet.transform.position.y, 1);
        Assert.Equal(-15f, enemyFire.transform.position.y, 1);
    }

    [Fact]
    public void RandomRotateSpinsByAGrowingAngle()
    {
        GameObject go = new GameObject("Spinner");
        RandomRotate rr = go.AddComponent<RandomRotate>();
        // rot is read after three successive frames. The test checks that it grows by the same
        // step each frame, that the step is between 720 and 3599, and that the turn shows in the
        // rotation.
        Engine.Frame();
        float rot1 = Field<float>(rr, "rot");
        Quaternion q1 = go.transform.rotation;
        Engine.Frame();
        float rot2 = Field<float>(rr, "rot");
        Engine.Frame();
        Assert.Equal(rot2 - rot1, Field<float>(rr, "rot") - rot2, 1);
        Assert.InRange(rot2 - rot1, 720, 3599);
        Assert.NotEqual(q1.z, go.transform.rotation.z);
    }

    [Fact]
    public void MouseTargetFacesAlongTheCameraRay()
    {
        GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
        Camera camera = cam.AddComponent<Camera>();
        GameObject go = new GameObject("Turret");
        go.AddComponent<MouseTgt>();
        // The mouse sits at x 800 with no button held. The turret's forward must match the
        // camera's ray through that point, and that ray has a positive x.
        Input.SetMouse(new Vector3(800, 300, 0), false);
        Engine.Frame();
        Vector3 ray = camera.ScreenPointToRay(Input.mousePosition).direction;
        Assert.True(ray.x > 0);
        Assert.True((go.transform.forward - ray).magnitude < 0.001f);
    }

    [Fact]
    public void DroneKeepsLeftOfThePlayerOrHoldsTheEdge()
    {
        GameObject player = new GameObject("Car") { tag = "Player" };
        GameObject drone = new GameObject("Drone");
        drone.transform.position = new Vector3(0, -5, 0);
        drone.AddComponent<Drone>();
        // With the player at x 1, half a second takes the drone to x -0.5 while its y stays at -5.
        // With the player near the left edge at -3.2, one frame puts the drone at -4.24.
        player.transform.position = new Vector3(1, -6, 0);
        Engine.Run(0.5f);
        Assert.Equal(-0.5f, drone.transform.position.x, 3);
        Assert.Equal(-5f, drone.transform.position.y);
        player.transform.position = new Vector3(-3.2f, -6, 0);
        Engine.Frame();
        Assert.Equal(-4.24f, drone.transform.position.x, 3);
    }

    [Fact]
    public void RemoversClearTheirObjects()
    {
        GameObject boom = new GameObject("Boom");
        boom.AddComponent<DestroyExplosion>();
        // The explosion must still exist after 0.95 s and be gone by 1.05 s.
        Engine.Run(0.95f);
        Assert.True(boom != null);
        Engine.Run(0.1f);
        Assert.True(boom == null);
        GameObject anim = new GameObject("Anim");
        // OffAnim turns its object off at once, without a frame being run.
        anim.AddComponent<DeActivate>().OffAnim();
        Assert.False(anim.activeSelf);
    }

    [Fact]
    public void PlayerMovementFollowsTheDragWithinBoundsAndDriftsUp()
    {
        GameObject body = new GameObject("Body");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<PlayerMovement>();
        Engine.Frame();
        // Pressing at (100,100) and dragging to (400,100) a frame later is a move of 300 pixels.
        // The test expects that as 300 × (1/60) / 1.5 ≈ 3.333 on x.
        Input.SetMouse(new Vector3(100, 100, 0), true);
        Engine.Frame();
        Input.SetMouse(new Vector3(400, 100, 0), true);
        Engine.Frame();
        float expectedX = 300 * (1 / 60f) / 1.5f;
        Assert.Equal(expectedX, body.transform.position.x, 3);
        // A vertical drag moves the car up, not sideways.
        float y0 = body.transform.position.y;
        Input.SetMouse(new Vector3(400, 400, 0), true);
        Engine.Frame();
        Assert.Equal(expectedX, body.transform.position.x, 3);
        // The vertical drag adds the same 3.333 on y, plus 1/60 for one frame of the steady upward
        // drift.
        Assert.Equal(y0 + 300 * (1 / 60f) / 1.5f + 1 / 60f, body.transform.position.y, 3);
        // Sixty frames of ever wider drags push x to its limit of 3.34.
        for (int i = 0; i < 60; i++)
        {
            Input.SetMouse(new Vector3(400 + 1000 * i, 100, 0), true);
            Engine.Frame();
        }
        Assert.Equal(3.34f, body.transform.position.x, 3);
        Input.SetMouse(new Vector3(0, 0, 0), false);
        float y = body.transform.position.y;
        // Once released, the car drifts up one unit a second, and eight more seconds stop it near
        // y 7.
        Engine.Run(1);
        Assert.Equal(y + 1, body.transform.position.y, 2);
        Engine.Run(8);
        Assert.InRange(body.transform.position.y, 7, 7.02f);
    }

    [Fact]
    public void TestingEnemyDescendsThenPatrolsUnlessTheStoryShows()
    {
        // With the story off, the enemy descends from y 8 to about 6 within half a second. Over
        // the next 600 frames (ten seconds) it sweeps x out to about ±4.3.
        Round();
        GameObject enemy = new GameObject("TestingEnemy");
        enemy.transform.position = new Vector3(0, 8, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<TestingEnemy>();
        Engine.Run(0.5f);
        Assert.InRange(enemy.transform.position.y, 5.89f, 6f);
        float min = 0, max = 0;
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            min = Mathf.Min(min, enemy.transform.position.x);
            // -Min(-max, -x) is the larger of max and x, so min and max hold the patrol's leftmost
            // and rightmost x.
            max = -Mathf.Min(-max, -enemy.transform.position.x);
        }
        Assert.InRange(min, -4.36f, -4.25f);
        Assert.InRange(max, 4.25f, 4.36f);

        // With the save wiped the story plays. An enemy placed 1.1 s into that round must not move
        // at all for a second.
        PlayerPrefs.DeleteAll();
        StartRound();
        Engine.Run(1.1f);
        GameObject idle = new GameObject("TestingEnemy");
        idle.transform.position = new Vector3(0, 8, 0);
        idle.AddComponent<TestingEnemy>();
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 8, 0), idle.transform.position);
    }

    [Fact]
    public void SceneChangerHitLoadsItsScene()
    {
        Start();
        GameObject changer = new GameObject("Door") { tag = "SceneChanger" };
        changer.AddComponent<JumpScene>().scene_index = 1;
        GameObject walker = new GameObject("Walker");
        walker.AddComponent<SceneMaster>();
        GameObject wall = new GameObject("Wall");
        // A hit on an untagged wall leaves the menu scene as it is. Only the collider on the
        // object tagged SceneChanger, whose JumpScene has index 1, loads Play.
        walker.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = wall.AddComponent<Collider>() });
        Engine.Frame();
        Assert.Equal("Main", Engine.ActiveScene);
        walker.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = changer.AddComponent<Collider>() });
        Engine.Frame();
        Assert.Equal("Play", Engine.ActiveScene);
    }

    [Fact]
    public void HandlesDrawACatmullRomCurveThroughTheNodes()
    {
        GameObject go = new GameObject("Path");
        MyHandles handles = go.AddComponent<MyHandles>();
        // Four nodes make three spans of 20 segments each, 60 lines joined end to end. Segment 19
        // ends on node 1 and segment 59 on node 3.
        handles.nodePoints = new[] { new Vector3(0, 0, 0), new Vector3(1, 1, 0), new Vector3(2, 0, 0), new Vector3(3, 2, 0) };
        Gizmos.Lines.Clear();
        go.SendMessage("OnDrawGizmos");
        Assert.Equal(60, Gizmos.Lines.Count);
        Assert.Equal(handles.nodePoints[0], Gizmos.Lines[0].Item1);
        Assert.Equal(handles.nodePoints[1], Gizmos.Lines[19].Item2);
        Assert.Equal(handles.nodePoints[3], Gizmos.Lines[59].Item2);
        for (int i = 1; i < 60; i++) Assert.Equal(Gizmos.Lines[i - 1].Item2, Gizmos.Lines[i].Item1);
        // Worked by hand: the middle span at t 0.5 bends below the straight line's y 0.5.
        Vector3 middle = Gizmos.Lines[29].Item2;
        // Segment 29 ends at t 0.5 of the middle span. With the four nodes, y = 0.5 × (2·1 + 0·0.5
        // − 7·0.25 + 5·0.125) = 0.4375 and x = 0.5 × (2 + 2·0.5) = 1.5.
        Assert.Equal(1.5f, middle.x, 4);
        Assert.Equal(0.4375f, middle.y, 4);
        Assert.Equal(0f, middle.z, 4);

        Gizmos.Lines.Clear();
        // A single node gives no span, so no line is drawn.
        handles.nodePoints = new[] { new Vector3(1, 1, 1) };
        go.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.Lines);
    }

    /// <summary>
    /// Counts each pool hook call so the test can see which ones ran and how often.
    /// </summary>
    class Pooled : IStackObject
    {
        public int inits, pops, pushes;
        public void OnInit() { inits++; }
        public void OnPop() { pops++; }
        public void OnPush() { pushes++; }
    }

    [Fact]
    public void StackPoolsHandBackWhatWasPutAndCallTheirHooks()
    {
        Pooled first = StackObjectPool<Pooled>.GetObject();
        // A new object gets OnInit and OnPop once. Putting it back calls OnPush, and taking it
        // again returns the same instance with a second OnPop and no new OnInit.
        Assert.Equal((1, 1, 0), (first.inits, first.pops, first.pushes));
        StackObjectPool<Pooled>.PutObject(first);
        Pooled again = StackObjectPool<Pooled>.GetObject();
        Assert.Same(first, again);
        Assert.Equal((1, 2, 1), (again.inits, again.pops, again.pushes));

        Dictionary<string, object> dict = StackObjectDict.GetSODict();
        dict["a"] = 1;
        StackObjectDict.PutSODict(dict);
        // The dictionary handed back comes out again as the same instance, emptied of the entry
        // written before.
        Dictionary<string, object> reused = StackObjectDict.GetSODict();
        Assert.Same(dict, reused);
        Assert.Empty(reused);
    }

    [Fact]
    public void ExampleWindowDrawsItsTestButton()
    {
        // The button labels are collected in GUILayout.Buttons, cleared first so only this
        // window's drawing counts. Two frames are then run before the check.
        GUILayout.Buttons.Clear();
        new GameObject("Window").AddComponent<ExampleWindow>();
        Engine.Run(2 / 60f);
        Assert.Contains("test", GUILayout.Buttons);
    }
}
