/*
 * Plays single rounds and checks the moment-to-moment loop: the first-round story, lane traffic,
 * road scrolling and distance, steering, the guns and their bullet pool, damage and kill scoring,
 * pickups, and the car's own damage up to game over. Tests seed PlayerPrefs for upgrades, start a
 * round, feed input through Tap, advance time with Run or RunUntil, and inspect live objects by
 * clone name or read private fields through Field. ShootFirstVehicle is shared by the tests that
 * need a target: it waits for the first lane vehicle, steers into its lane with fire held, and
 * returns at once, leaving the callers to run time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void FirstRoundStoryTypesEachLineInTurn()
    {
        StartRound();
        PlayUi pui = Script<PlayUi>();
        Run(1.05f);
        Assert.True(Shown(pui.convoPanel));
        Assert.True(pui.StopCountingDistance);
        // The story line grows by exactly one character per frame while it types.
        int typed = pui.T1.text.Length;
        Engine.Frame();
        Assert.Equal(typed + 1, pui.T1.text.Length);
        Tap("PlayUi.fButton");
        Engine.Frame();
        // Tapping fButton hides that button by the next frame.
        Assert.False(Shown(pui.fB));
        Run(1);
        Assert.False(Shown(pui.T1.gameObject));
        Assert.Equal("(story line T2)", pui.T2.text);
        Tap("PlayerSliderMovement.OnDown");
        // Holding the fire input during the story fires no bullets.
        Assert.Equal(0, Count("RegulerBullet(Clone)"));
        Tap("PlayUi.sButton");
        Run(1);
        Assert.Equal("(story line T3)", pui.T3.text);
        Tap("PlayUi.tButton");
        Run(1);
        Assert.Equal("(story line T4)", pui.T4.text);
        Assert.True(Shown(pui.goButton));
        // Traffic starts only after Go: there are no vehicles before it and exactly one 1.1 s
        // after.
        Assert.Empty(Vehicles());
        Tap("PlayUi.Go");
        Assert.False(pui.StopCountingDistance);
        Run(1.1f);
        Assert.Single(Vehicles());

        // Going home and pressing Play again starts a round without the story, and traffic starts
        // straight away.
        Tap("PlayUi.Home");
        Engine.Frame();
        Tap("MainUi.OnPlayPressed");
        Run(1.5f);
        Assert.False(Shown(Script<PlayUi>().convoPanel));
        Assert.Single(Vehicles());
    }

    [Fact]
    public void LanesFillOneSecondApartAndDrainedLanesRefill()
    {
        Round();
        Run(0.9f);
        // The first vehicle comes between 0.9 and 1.1 s, and the other lanes follow at one-second
        // steps, so all four are filled 3 s later.
        Assert.Empty(Vehicles());
        Run(0.2f);
        Assert.Single(Vehicles());
        Run(3);
        GameObject[] lanes = Vehicles();
        Assert.Equal(new[] { -4.1f, -1.35f, 1.35f, 4.1f }, lanes.Select(v => v.transform.position.x).OrderBy(x => x));
        GameObject last = lanes.OrderBy(v => v.transform.position.y).Last();
        float y = last.transform.position.y;
        Run(1);
        // The highest vehicle drops between 4 and 6 units in 1 s, which is about 5 units per
        // second.
        Assert.InRange(y - last.transform.position.y, 4, 6);
        GameObject first = lanes.OrderBy(v => v.transform.position.y).First();
        // The lowest vehicle going back above y = 10 means it was recycled to the top of its lane,
        // and the lane count stays at four.
        RunUntil(() => first.transform.position.y > 10, 3);
        Assert.Equal(4, Vehicles().Length);
    }

    [Fact]
    public void HigherLevelsAndDistancesSendHarderVehicles()
    {
        PlayerPrefs.SetInt("Level", 10);
        Round();
        Run(20);
        // At level 10, 20 s of play brings at least one vehicle that is not LaneData[0], while at
        // the default level every vehicle still is.
        Assert.Contains(Vehicles(), v => v.name != "LaneData[0](Clone)");

        PlayerPrefs.DeleteAll();
        Round();
        Run(20);
        Assert.All(Vehicles(), v => Assert.Equal("LaneData[0](Clone)", v.name));
    }

    [Fact]
    public void RoadScrollsEndlesslyAndDistanceGrowsWithGameTime()
    {
        PlayUi pui = Round();
        Assert.True(GameManager.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.Same(GameManager.Instance.AsphaltBgMusic, GameManager.Instance.GetComponent<AudioSource>().clip);
        float start = pui.RunTimeDistanceCover();
        Run(2);
        // 2 s adds about 100 m, so distance grows by roughly 50 m per second of game time.
        Assert.InRange(pui.RunTimeDistanceCover() - start, 99, 101);
        // The distance text is the distance formatted with "00", a minimum of two digits with no
        // decimals.
        Assert.Equal(pui.RunTimeDistanceCover().ToString("00"), pui.DistanceCoverText.text);
        TilesPooling road = Script<TilesPooling>();
        Run(10);
        float[] ys = road.Tiles.Select(t => t.transform.position.y).OrderBy(y => y).ToArray();
        Assert.InRange(ys[0], -8, 6);
        // After 10 s the tiles are still stacked 12 units apart with the lowest on screen, so the
        // road recycles its tiles instead of running out.
        Assert.Equal(12, ys[1] - ys[0], 1);
        Assert.Equal(12, ys[2] - ys[1], 1);
    }

    [Fact]
    public void SliderSteersTheCarWithinTheRoad()
    {
        Round();
        Tap("PlayerSliderMovement.OnDown");
        Tap("slide PlayerMovementSliderObj 1.35");
        // The slider value is the car's x directly.
        Assert.Equal(1.35f, Car().transform.position.x, 3);
        Tap("slide PlayerMovementSliderObj 0.35");
        Assert.Equal(0.35f, Car().transform.position.x, 3);
        Tap("slide PlayerMovementSliderObj 4");
        // A value past the road edge is held at 3.34.
        Assert.Equal(3.34f, Car().transform.position.x, 3);
    }

    [Fact]
    public void MainGunFiresWhileHeldAndReleaseSlowsTime()
    {
        Round();
        Tap("PlayerSliderMovement.OnDown");
        Run(0.55f);
        // Holding fire for 0.55 s fires five shots of one bullet each.
        Assert.Equal(5, Count("RegulerBullet(Clone)"));
        Tap("PlayerSliderMovement.OnUp");
        // Releasing stops the firing and slows time to 0.4, and pressing again restores it to 1.
        Assert.Equal(0.4f, Time.timeScale);
        Run(1);
        Assert.Equal(5, Count("RegulerBullet(Clone)"));
        Tap("PlayerSliderMovement.OnDown");
        Assert.Equal(1, Time.timeScale);
        Run(8);
        Assert.Contains(Engine.Objects, go => go.activeInHierarchy && go.name == "RegulerBullet(Clone)" && go.transform.position.y < -3);
    }

    [Fact]
    public void HigherMainWeaponLevelsAndDoubleBulletsFireMoreBullets()
    {
        // Each tuple is a weapon level and the bullets fired per shot. With five shots in 0.55 s,
        // level 6 gives 10 bullets and level 9 gives 15.
        foreach ((int level, int perShot) in new[] { (6, 2), (9, 3) })
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", level);
            Round();
            Tap("PlayerSliderMovement.OnDown");
            Run(0.55f);
            Assert.Equal(5 * perShot, Count("RegulerBullet(Clone)"));
        }
        PlayerPrefs.DeleteAll();
        Round();
        // The DoubleBullet pickup doubles the default single bullet, giving 10 bullets in the same
        // 0.55 s.
        DriveInto("DoubleBulletP");
        Tap("PlayerSliderMovement.OnDown");
        Run(0.55f);
        Assert.Equal(10, Count("RegulerBullet(Clone)"));
    }

    [Fact]
    public void SideGunsTopGunAndDroneFireWhenBought()
    {
        PlayerPrefs.SetString("IsSideWeaponUpgraded3", "Yes");
        PlayerPrefs.SetString("IsTopGunUpgraded", "Yes");
        PlayerPrefs.SetInt("CurrentDrone", 2);
        PlayerPrefs.SetInt("CurrentCar", 1);
        PlayUi pui = Round();
        Assert.True(Shown(Car().GetComponent<PlayerManager>().Pistols));
        // CurrentDrone 2 shows Drones[1], so drone numbers start at 1 against the array.
        Assert.True(Shown(pui.Drones[1]));
        Tap("PlayerSliderMovement.OnDown");
        Run(0.55f);
        // The 15 regular bullets are three per shot over five shots. One drone bullet comes in the
        // same time, but the top gun's first bullet only comes between 0.55 and 1.05 s.
        Assert.Equal(15, Count("RegulerBullet(Clone)"));
        Assert.Equal(1, Count("DroneBullet(Clone)"));
        Assert.Equal(0, Count("MachineGunBullet(Clone)"));
        Run(0.5f);
        Assert.Equal(1, Count("MachineGunBullet(Clone)"));
        Run(2);
        Assert.Contains(Engine.Objects, go => go.activeInHierarchy && go.name == "MachineGunBullet(Clone)" && go.transform.position.y < 0);
    }

    /// <summary>Steers into the lane of the first vehicle and holds fire until it is wrecked.</summary>
    static GameObject ShootFirstVehicle()
    {
        Run(1.1f);
        // The lane test shows a vehicle first appears at about 1 s, so after 1.1 s Single finds
        // exactly one.
        GameObject target = Vehicles().Single();
        Tap("PlayerSliderMovement.OnDown");
        Tap("slide PlayerMovementSliderObj " + target.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture));
        return target;
    }

    [Fact]
    public void HeaviestHeldFireNeverEmptiesTheGunPool()
    {
        PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", 11);
        PlayerPrefs.SetString("IsSideWeaponUpgraded", "Yes");
        PlayerPrefs.SetString("IsTopGunUpgraded", "Yes");
        PlayerPrefs.SetInt("CurrentDrone", 3);
        PlayerPrefs.SetInt("CurrentCar", 1);
        Round();
        DriveInto("DoubleBulletP");
        Run(0.05f);
        Tap("PlayerSliderMovement.OnDown");
        // A volley of six needs six free bullets, or bullets already past OutOfSightY.
        BulletPooling bullets = BulletPooling.instance;
        // RegulerBulletList is read through reflection, so this test depends on the pool keeping
        // that private field name.
        System.Collections.Generic.List<GameObject> pool = Field<System.Collections.Generic.List<GameObject>>(bullets, "RegulerBulletList");
        // 3.5 s at 60 frames per second is 210 frames. Every frame, at least six pooled bullets
        // must be inactive or already past OutOfSightY.
        for (int frame = 0; frame < 3.5f * 60; frame++)
        {
            Engine.Frame();
            Assert.True(pool.Count(b => !b.activeInHierarchy || b.transform.position.y > bullets.OutOfSightY) >= 6);
        }
    }

    [Fact]
    public void BulletsDrainAVehicleUntilItExplodesScoresAndDrops()
    {
        PlayUi pui = Round();
        GameObject target = ShootFirstVehicle();
        Image bar = target.GetComponentInChildren<Image>();
        float lane = target.transform.position.x;
        // The life bar turns on at the first hit and is already 5 to 15 percent drained when it
        // appears.
        RunUntil(() => bar.enabled, 2);
        Assert.InRange(bar.fillAmount, 0.85f, 0.95f);
        RunUntil(() => Field<int>(pui, "KillScore") > 0, 2);
        Assert.Equal(20, Field<int>(pui, "KillScore"));
        Text score = Engine.Objects.First(go => go.name == "ScoreCanvas(Clone)").GetComponentInChildren<Text>();
        Assert.Equal("20", score.text);
        // A normal kill scores 20, and the floating score shows "20" in yellow.
        Assert.Equal(Color.yellow, score.color);
        Assert.True(Count("Explosion2(Clone)") == 1 || Engine.Objects.Any(go => go.name == "Explosion2(Clone)"));
        // The count accepts any dropped pickup whose name ends in "P(Clone)", or TwoX.
        Assert.True(Count("CoinsP(Clone)") + Engine.Objects.Count(go => go.name.EndsWith("P(Clone)") || go.name == "TwoX(Clone)") > 0);
        // After the kill, a new vehicle is already waiting above y = 10 in the same lane.
        Assert.Contains(Vehicles(), v => v.transform.position.x == lane && v.transform.position.y > 10);
    }

    [Fact]
    public void FiringVehicleDrivesDownFiresAndIsWreckedByBullets()
    {
        PlayUi pui = Round();
        GameObject vehicle = new GameObject("FiringVehicle");
        vehicle.AddComponent<Rigidbody2D>();
        vehicle.AddComponent<SpriteRenderer>();
        vehicle.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 2f);
        // The LifeBar child supplies the Image that the vehicle's life bar is checked through.
        new GameObject("LifeBar").AddComponent<Image>().transform.SetParent(vehicle.transform, false);
        // Between lanes 1 and 2, where no lane vehicle takes its bullets and its fire misses the car.
        vehicle.transform.position = new Vector3(-2.7f, 12, 0);
        Tap("PlayerSliderMovement.OnDown");
        Tap("slide PlayerMovementSliderObj -2.7");
        // Added last, so the body, renderer, collider, LifeBar child and position all exist when
        // Unity runs its Awake during AddComponent.
        vehicle.AddComponent<EnemyVehicleFiring>();
        Run(0.65f);
        // In 0.65 s the vehicle drives down from y = 12 to between 8.6 and 8.9 and fires twice.
        Assert.InRange(vehicle.transform.position.y, 8.6f, 8.9f);
        Assert.Equal(2, Count("EnemyFire(Clone)"));
        Assert.Equal(0, Field<int>(pui, "KillScore"));
        RunUntil(() => Field<int>(pui, "KillScore") > 0, 2);
        Assert.Equal(20, Field<int>(pui, "KillScore"));
        Assert.True(vehicle.GetComponentInChildren<Image>().enabled);
        // When wrecked, the vehicle keeps its life bar image but turns off its sprite and
        // collider, and the explosion appears at its x.
        Assert.False(vehicle.GetComponent<SpriteRenderer>().enabled || vehicle.GetComponent<BoxCollider2D>().enabled);
        Assert.Contains(Engine.Objects, go => go.name == "Explosion2(Clone)" && go.transform.position.x == -2.7f);
        Assert.Equal("20", Engine.Objects.First(go => go.name == "ScoreCanvas(Clone)").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TwoXDoublesKillScoresWhileItLasts()
    {
        PlayUi pui = Round();
        DriveInto("TwoX");
        Run(0.05f);
        Assert.True(pui.TwoXIsOn);
        ShootFirstVehicle();
        RunUntil(() => Field<int>(pui, "KillScore") > 0, 3);
        // With 2X on, the normal 20 becomes 40, shown as "2X\n40" in red, and 2X is off again 1.5
        // s later.
        Assert.Equal(40, Field<int>(pui, "KillScore"));
        Text score = Engine.Objects.First(go => go.name == "ScoreCanvas(Clone)").GetComponentInChildren<Text>();
        Assert.Equal("2X\n40", score.text);
        Assert.Equal(Color.red, score.color);
        Run(1.5f);
        Assert.False(pui.TwoXIsOn);
    }

    [Fact]
    public void TopGunAndDroneBulletsDealTheirOwnDamage()
    {
        PlayerPrefs.SetInt("CurrentDrone", 5);
        Round();
        Run(1.1f);
        EnemyVehicle vehicle = Vehicles().Single().GetComponent<EnemyVehicle>();
        GameObject drone = BulletPooling.instance.GetDroneBulletToPooled();
        drone.transform.position = vehicle.transform.position;
        drone.SetActive(true);
        Run(0.05f);
        // One drone bullet adds 6 to the vehicle's bulletshits counter.
        Assert.Equal(6f, Field<float>(vehicle, "bulletshits"));
        GameObject mg = BulletPooling.instance.GetMachineGunBulletToPooled();
        mg.transform.position = vehicle.transform.position;
        mg.SetActive(true);
        Run(0.05f);
        // Passes if the vehicle's collider is off (wrecked) or if the vehicle has already been
        // sent back above y = 14.
        Assert.False(vehicle.GetComponent<PolygonCollider2D>().enabled && vehicle.transform.position.y < 14);
        Assert.Equal(20, Field<int>(Script<PlayUi>(), "KillScore"));
    }

    [Fact]
    public void CoinsAndHealthPickupsAddToTheRound()
    {
        PlayUi pui = Round();
        DriveInto("NCoinP");
        Run(0.05f);
        Assert.Equal("1", pui.PlayCoinsText.text);
        // UpdateHealth subtracts, so 10 - 5 = 5, and the health pickup raises it back to 10.
        pui.UpdateHealth(5);
        Assert.Equal(5, pui.HealthSlider.value);
        DriveInto("HealthP");
        Run(0.05f);
        Assert.Equal(10, pui.HealthSlider.value);
        GameObject diamond = new GameObject("Diamond");
        diamond.tag = "DiamondP";
        // The hand-built diamond is collected purely by its DiamondP tag and collider. It is
        // destroyed and TotalDiamonds rises to 6.
        diamond.AddComponent<BoxCollider2D>();
        diamond.transform.position = Car().transform.position;
        Run(0.05f);
        Assert.Equal(6, PlayerPrefs.GetInt("TotalDiamonds"));
        Assert.True(diamond == null);
    }

    [Fact]
    public void MagnetPullsCoinsInAndASecondMagnetExtendsIt()
    {
        PlayUi pui = Round();
        DriveInto("MagnetP");
        Run(0.05f);
        Magnet magnet = Script<Magnet>();
        Assert.NotNull(magnet);
        Vector3 car = Car().transform.position;
        // The coin spawned 2.5 units up and to the side must be pulled in and collected within 0.6
        // s.
        Object.Instantiate(Resources.Load("NCoinP"), car + new Vector3(2.5f, 2.5f, 0), Quaternion.identity);
        Run(0.6f);
        Assert.Equal("1", pui.PlayCoinsText.text);
        Run(1);
        DriveInto("MagnetP");
        // The second magnet, taken about 1.65 s after the first, keeps the magnet alive 3.15 s in,
        // and it is gone a second later.
        Run(1.5f);
        Assert.True(magnet != null);
        Run(1);
        Assert.True(magnet == null);
    }

    [Fact]
    public void BoostSpeedsEverythingWrecksWhatItHitsThenEnds()
    {
        PlayUi pui = Round();
        Run(1.1f);
        GameObject target = Vehicles().Single();
        DriveInto("BoostP");
        Run(0.05f);
        Assert.True(GameManager.BoostIsOn);
        // Boost sets vehicles to about -30 and the road tiles to -25 on the y axis.
        Assert.InRange(target.GetComponent<Rigidbody2D>().velocity.y, -31, -29);
        Assert.Equal(-25, Script<TilesPooling>().Tiles[0].GetComponent<Rigidbody2D>().velocity.y);
        Tap("PlayerSliderMovement.OnDown");
        Tap("slide PlayerMovementSliderObj " + target.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Fire is released, so the kill and the unchanged health show that the boost wrecks what
        // it hits with no bullets and no damage.
        Tap("PlayerSliderMovement.OnUp");
        Run(2);
        Assert.Equal(0, Count("RegulerBullet(Clone)"));
        Assert.Equal(20, Field<int>(pui, "KillScore"));
        Assert.Equal(10, pui.HealthSlider.value);
        Run(3);
        Assert.False(GameManager.BoostIsOn);
        // The boost ends within 5.05 s of pickup and removes its Boost script.
        Assert.Null(Script<Boost>());
        // More vehicles were wrecked in the car's lane, none reaching the car first.
        Assert.True(Field<int>(pui, "KillScore") > 20);
        Assert.Equal(10, pui.HealthSlider.value);
    }

    [Fact]
    public void CollisionsAndEnemyFireCostHealthAndZeroEndsTheRound()
    {
        PlayUi pui = Round();
        Run(1.1f);
        GameObject target = Vehicles().Single();
        Tap("PlayerSliderMovement.OnDown");
        Tap("slide PlayerMovementSliderObj " + target.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Fire is released so that the vehicle hits the car instead of being shot.
        Tap("PlayerSliderMovement.OnUp");
        RunUntil(() => pui.HealthSlider.value < 10, 10);
        // A collision costs 1 health, and the vehicle then moves upward at 2.
        Assert.Equal(9, pui.HealthSlider.value);
        Run(0.1f);
        Assert.Equal(2, target.GetComponent<Rigidbody2D>().velocity.y);
        DriveInto("EnemyFire");
        Run(0.05f);
        // Enemy fire costs 2, taking 9 to 7.
        Assert.Equal(7, pui.HealthSlider.value);
        DriveInto("HealthP");
        Run(0.05f);
        Assert.Equal(10, pui.HealthSlider.value);

        DriveInto("MagnetP");
        DriveInto("BoostP");
        Run(0.2f);
        // A boost shields the car from enemy fire.
        float health = pui.HealthSlider.value;
        DriveInto("EnemyFire");
        Run(0.05f);
        Assert.Equal(health, pui.HealthSlider.value);
        // Under boost the enemy fire is destroyed without damage.
        Assert.Null(Obj("EnemyFire(Clone)"));
        pui.UpdateHealth(10);
        Engine.Frame();
        // Zero health destroys the car, removes Magnet and Boost, and leaves an explosion at the
        // car's y of -6. The game-over panel follows between 0.9 and 1.1 s later.
        Assert.Equal(0, pui.HealthSlider.value);
        Assert.Null(Car());
        Assert.Null(Script<Magnet>());
        Assert.Null(Script<Boost>());
        Assert.Contains(Engine.Objects, go => go.name == "Explosion2(Clone)" && go.transform.position.y == -6);
        Run(0.9f);
        Assert.False(Shown(pui.GameOverPanel));
        Run(0.2f);
        Assert.True(Shown(pui.GameOverPanel));
    }
}
