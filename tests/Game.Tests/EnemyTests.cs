/*
 * Exercises the game's enemies inside a loaded "Zombie Scene". Each test loads the scene, spawns
 * or picks enemies, and then either damages them through named body parts or triggers their
 * attacks. It then checks health, the wave counter, statistics, cash, drops and pickups. Load must
 * run first, because it fills the waves and player fields that Spawn, Walk and the assertions
 * read. Every test ends by asserting that the engine logged no errors.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests : SceneTest
    {
        /// <summary>
        /// The wave controller found in the loaded scene. Its enemyTypes list supplies the prefabs
        /// for Spawn, which the tests index 0 to 3.
        /// </summary>
        WaveController waves;
        vThirdPersonController player;

        void Load()
        {
            // The scene is loaded before the lookups so the found objects belong to it. Run(8)
            // then lets it start up before any test step.
            SceneManager.LoadScene("Zombie Scene");
            waves = Object.FindObjectOfType<WaveController>();
            player = Object.FindObjectOfType<vThirdPersonController>();
            Run(8);
        }

        v_AIController Spawn(int kind, float z)
        {
            // Places the chosen prefab at (0, 0, z), so z alone sets how far apart spawned enemies
            // are; the bomber test depends on that spacing.
            var ai = Object.Instantiate(waves.enemyTypes[kind].prefab, new Vector3(0, 0, z), Quaternion.identity).GetComponent<v_AIController>();
            // A short run lets the new enemy initialise before the caller damages it or makes it
            // attack.
            Run(0.1f);
            return ai;
        }

        static void Shoot(v_AIController enemy, string part, float damage)
        {
            // Damage goes through the named child's EnemyDetachedParts, with the Player-tagged
            // transform as sender, so kills count toward the player's score and cash.
            Child(enemy, part).GetComponent<EnemyDetachedParts>().DamagePart(damage, new vDamage((int)damage) { sender = GameObject.FindWithTag("Player").transform });
            Run(0.1f);
        }

        void Walk(string name)
        {
            // The player is first moved away and then onto the target, so every call arrives at
            // the object anew; the drop test relies on this to reach the same pickup twice.
            player.transform.position = new Vector3(0, 0, -20);
            Run(0.1f);
            player.transform.position = GameObject.Find(name).transform.position;
            Run(0.1f);
        }

        /// <summary>
        /// Returns the text of the last MessageItem that FindObjectsOfType gives; the pickup tests
        /// compare it with the expected bonus text.
        /// </summary>
        static string Message() => Object.FindObjectsOfType<MessageItem>().Last().value.text;

        [Fact]
        public void ShotEnemiesLoseHeadOrLimbDieAndAreCountedAndScored()
        {
            Load();
            // Three more seconds after Load, eleven in all, let the first wave spawn. ToArray
            // keeps a snapshot, so later changes to the list don't shift the indices used below.
            Run(3);
            var alive = waves.allSpawnedZombies.ToArray();
            int cash = PlayerData.instance.cash;
            // Two 35-point head shots: after the first the zombie lives, and the 70 total kills
            // it. The death hides the head mesh and voice and leaves a loose head piece.
            Shoot(alive[0], "Head", 35);
            Assert.False(alive[0].isDead);
            Shoot(alive[0], "Head", 35);
            Assert.True(alive[0].isDead);
            Assert.False(Child(alive[0], "Head Mesh").activeSelf);
            Assert.False(Child(alive[0], "Voice").activeSelf);
            Assert.NotNull(GameObject.Find("Head Piece(Clone)"));
            // With one wave zombie dead the counter reads 2 and one kill is recorded; that kill
            // pays exactly 100 cash.
            Assert.Equal("2", waves.enemiesToEndWaveUI.text);
            Assert.Equal(1, (int)GameStatistics.instance.zombieKilled);
            Assert.True(GameStatistics.instance.totalScore > 0);
            Assert.Equal(cash + 100, (int)PlayerData.instance.cash);

            // A single 100-point arm hit kills, hides that arm's mesh and shows its blood, and the
            // counter drops to 1.
            Shoot(alive[1], "Left Arm", 100);
            Assert.True(alive[1].isDead);
            Assert.True(Child(alive[1], "Arm Blood").activeSelf);
            Assert.False(Child(alive[1], "Left Arm Mesh").activeSelf);
            Assert.Equal("1", waves.enemiesToEndWaveUI.text);
            // Kinds 1 to 3 are spawned outside the wave and killed with 1000-point head shots.
            // Each still lowers the counter, so 1 - 3 gives "-2", and kills reach 2 + 3 = 5.
            for (int kind = 1; kind < 4; kind++)
            {
                var enemy = Spawn(kind, 5);
                Shoot(enemy, "Head", 1000);
                Assert.True(enemy.isDead);
            }
            Assert.Equal("-2", waves.enemiesToEndWaveUI.text);
            Assert.Equal(5, (int)GameStatistics.instance.zombieKilled);
            // After 20 seconds the first corpse has been destroyed, which Unity's object-to-bool
            // conversion reports as false.
            Run(20);
            Assert.False(alive[0]);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void APlainZombieBitesThePlayerWithItsWaveRaisedDamage()
        {
            Load();
            Run(3);
            // The first wave zombie attacks; 100 - 11 = 89 shows that its bite deals 11.
            Example.Scenes.EnemyAttack(waves.allSpawnedZombies[0]);
            Assert.Equal(100 - 11, player.currentHealth);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AcidSpitHitsThePlayerWithItsSoundAndTheResistanceSkillHalvesIt()
        {
            Load();
            // Kind 1, spawned 10 units out, attacks. Half a second later the spit has cost 2
            // health (100 to 98) and the player's acid damage sound is playing.
            var acid = Spawn(1, 10);
            Example.Scenes.EnemyAttack(acid);
            Run(0.5f);
            Assert.Equal(98, player.currentHealth);
            Assert.True(player.GetComponent<PlayerSounds>().acidDamageSound.isPlaying);
            // With the spit damage set to 10 and the acid resistance skill added, the next spit
            // costs 5: 98 - 5 = 93.
            acid.GetComponent<AcidEnemy>().acidParticlePrefab.GetComponent<AcidEnemyAttackController>().damage = 10;
            SkillManager.instance.AddSkill("RESISTANCE TO ACID", 1, 50);
            acid.GetComponent<AcidEnemy>().AcidAttack();
            Run(0.5f);
            Assert.Equal(93, player.currentHealth);
            // Several particles hitting within one period deal the damage once.
            var spit = Object.FindObjectsOfType<AcidEnemyAttackController>().Single(s => s.damage == 10);
            // The spit is picked out by its damage of 10. After 0.2 s, three collisions sent in
            // one go cost 5 only once: 93 - 5 = 88.
            Run(0.2f);
            for (int i = 0; i < 3; i++) spit.SendMessage("OnParticleCollision", player.gameObject);
            Assert.Equal(88, player.currentHealth);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void ElectricAttackDamagesThePlayerUntilItEndsAndANewAttackReplacesIt()
        {
            Load();
            // Half a second after kind 2 attacks, its bolt is active, the path's second point is
            // the player's "Electric End Point", and health is 70.
            var electric = Spawn(2, 10);
            Example.Scenes.EnemyAttack(electric);
            Run(0.5f);
            var bolt = electric.GetComponent<ElectricEnemy>().electricPath;
            Assert.True(bolt.gameObject.activeSelf);
            Assert.Equal(Child(player, "Electric End Point"), bolt.LightningPath.List[1]);
            Assert.Equal(70, player.currentHealth);
            // A second attack during the first keeps the bolt active 0.6 s later, and the bolt is
            // off one second after that with health at 20. A further second without a bolt leaves
            // health unchanged.
            Example.Scenes.EnemyAttack(electric);
            Run(0.6f);
            Assert.True(bolt.gameObject.activeSelf);
            Run(1);
            Assert.False(bolt.gameObject.activeSelf);
            float health = player.currentHealth;
            Assert.Equal(20, health);
            Run(1);
            Assert.Equal(health, player.currentHealth);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void BomberBlowsUpWithItsSoundKillingNearEnemiesAndHittingThePlayer()
        {
            Load();
            // The bomber stands at z 10, with enemies at 4 and 3.5 (6 and 6.5 away) and one at 30
            // (20 away); only the far one survives the blast.
            var bomber = Spawn(3, 10);
            var near = Spawn(0, 4);
            var far = Spawn(0, 30);
            var other = Spawn(3, 3.5f);
            // The explosion clip is given a length of 3 seconds, so the explosion sound still
            // exists after Run(2).
            bomber.GetComponent<ZombieBomber>().soundAttackExplosion.audioClips = new[] { new AudioClip { length = 3 } };
            // Invulnerability keeps health at 100 through this blast. About 11 seconds later it no
            // longer protects, and a fresh bomber's attack kills the player.
            player.GetComponent<PlayerBonuses>().Activateinvulnerability();
            Example.Scenes.EnemyAttack(bomber);
            Run(0.1f);
            Assert.False(bomber);
            Assert.False(near);
            Assert.False(other);
            Assert.True(far);
            Assert.Contains(Object.FindObjectsOfType<Sound>(), s => s.name.StartsWith("Explosion Sound(Clone)"));
            Assert.True(GameObject.Find("Explosion").activeSelf);
            Assert.Equal(100, player.currentHealth);
            // The three enemies killed by the blast take the counter to "0", and their kills add
            // score.
            Assert.Equal("0", waves.enemiesToEndWaveUI.text);
            Assert.True(GameStatistics.instance.totalScore > 0);
            Run(2);
            Assert.Contains(Object.FindObjectsOfType<Sound>(), s => s.name.StartsWith("Explosion Sound(Clone)"));
            Run(9);
            Example.Scenes.EnemyAttack(Spawn(3, 10));
            Run(0.1f);
            Assert.True(player.isDead);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AKilledEnemyMayDropAPickupThatThePlayerTakes()
        {
            Load();
            var zombie = Spawn(0, 5);
            // A drop percentage of 100 makes this zombie's death always leave a drop.
            zombie.GetComponent<SpawnDropObject>().dropPercentage = 100;
            Shoot(zombie, "Head", 1000);
            var drop = Object.FindObjectOfType<DropObject>();
            Assert.NotNull(drop);
            // The first Walk comes right after the drop appears and shows no message, so nothing
            // is taken. After one second the second Walk takes it, adds 4 to the drop score and
            // shows a "+" message, and 3.5 s later the drop is gone.
            Walk(drop.name);
            Assert.Empty(Object.FindObjectsOfType<MessageItem>());
            Run(1);
            Walk(drop.name);
            Assert.Equal(4, (int)GameStatistics.instance.scoreDrop);
            Assert.StartsWith("+", Message());
            Run(3.5f);
            Assert.False(drop);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void EachPickupGivesItsBonus()
        {
            Load();
            // Ammo for id 14 is read first, so the Colt pickup's +7 can be checked against it.
            int ammo = WeaponsManager.instance.GetAmmo(14);
            // Kind 0's bullet drops and kind 1's other drops are placed 5 units apart at z -50,
            // away from the player. The 1.1-second run lets them become takeable.
            var drops = waves.enemyTypes[0].prefab.GetComponent<SpawnDropObject>().dropBullets.Select(b => b.prefab)
                .Concat(waves.enemyTypes[1].prefab.GetComponent<SpawnDropObject>().dropOther.Select(o => o.prefab)).ToList();
            for (int i = 0; i < drops.Count; i++) Object.Instantiate(drops[i], new Vector3(5 * i, 0, -50), Quaternion.identity);
            Run(1.1f);
            Walk("Colt1911 Bullet 7(Clone)");
            Assert.Equal(ammo + 7, WeaponsManager.instance.GetAmmo(14));
            Assert.Equal("+7 AMMO COLT M1911", Message());
            int cash = PlayerData.instance.cash;
            Walk("cash 750(Clone)");
            Assert.Equal(cash + 750, (int)PlayerData.instance.cash);
            Assert.Equal("+750 ", Message());
            // The medkit raises health from 50 to 75.
            player.currentHealth = 50;
            Walk("Medkit(Clone)");
            Assert.Equal(75, player.currentHealth);
            // The armor pickup fills armor to the 40 maximum set here.
            player.GetComponent<Armor>().maxArmor = 40;
            Walk("Armor(Clone)");
            Assert.Equal(40, player.GetComponent<Armor>().currentArmor);
            Assert.Equal("+ Armor", Message());
            // While invulnerable, a 60-point hit leaves health at 75. After 10 seconds the same
            // hit lands; the 40 armor takes part of it, so 20 comes off health: 75 - 20 = 55.
            Walk("Invulnerability(Clone)");
            player.TakeDamage(new vDamage(60));
            Assert.Equal(75, player.currentHealth);
            Run(10);
            player.TakeDamage(new vDamage(60));
            Assert.Equal(55, player.currentHealth);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void DropsSkipUnboughtAmmoArmorWithoutItsSkillAndCashInHordeMode()
        {
            Load();
            // Weapon data for ammo id 14 is added with its last flag false. GetRandomBulletDrop
            // then leaves no bullet entry with that ammo id.
            WeaponsManager.instance.weapons.Add(new WeaponData(2, 14, false));
            var drop = Spawn(0, 5).GetComponent<SpawnDropObject>();
            drop.GetRandomBulletDrop();
            Assert.DoesNotContain(drop.dropBullets, b => b.ammoId == 14);
            var other = Spawn(1, 5).GetComponent<SpawnDropObject>();
            other.dropPercentage = 100;
            // Left with only the Armor entry and no ARMOR skill, Spawn creates nothing. With the
            // level name set to the infinite scene and only cash entries, Spawn creates nothing
            // again. The static name is reset to null right after.
            other.dropOther.RemoveAll(o => o.prefab.name != "Armor");
            other.Spawn();
            LoadLevel.levelNameStatic = "Zombie Scene Infinite";
            other.dropOther = waves.enemyTypes[1].prefab.GetComponent<SpawnDropObject>().dropOther.FindAll(o => o.prefab.name.Contains("cash"));
            other.Spawn();
            LoadLevel.levelNameStatic = null;
            Run(0.1f);
            Assert.Null(Object.FindObjectOfType<DropObject>());
            // Once the ARMOR skill is added, the same Armor entry spawns its pickup.
            SkillManager.instance.AddSkill("ARMOR", 1, 0);
            other.dropOther = waves.enemyTypes[1].prefab.GetComponent<SpawnDropObject>().dropOther.FindAll(o => o.prefab.name == "Armor");
            other.Spawn();
            Run(0.1f);
            Assert.NotNull(GameObject.Find("Armor(Clone)"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void PlainEnemiesComeFromWaveOneAndTheOtherKindsJoinLater()
        {
            Load();
            // At wave 2 all 100 draws give kind 0. At wave 12, 300 draws give exactly the kinds 0
            // to 3.
            waves.currentWave = 2;
            Assert.All(Enumerable.Range(0, 100), i => Assert.Equal(0, waves.GetRandomEnemy()));
            waves.currentWave = 12;
            Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 300).Select(i => waves.GetRandomEnemy()).Distinct().OrderBy(i => i));
            Assert.Empty(Engine.errors);
        }
    }
}
