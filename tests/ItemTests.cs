// Items through the start: Stage1-1 continued with a character file holding an inventory, as the
// game saves it. Pick-ups from a broken crate and from the floor, the item menu, throws, buffs
// and drops; then the rules of the drop roller and of recovery.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CharController;
using Newtonsoft.Json.Linq;
using StageControl;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	/// <summary>
	/// Tests that run Stage1-1 through the title's Continue with scripted input and read the dumps
	/// and the saved files; the last two call the drop roller and CharacterControl directly, with
	/// no scene.
	/// </summary>
	public class ItemTests
	{
		/// <summary>
		/// A dagger stack in the saved inventory form: 3 of a maximum of 25, which the item label
		/// shows as "3/25".
		/// </summary>
		const string Dagger = "{\"name\":\"dagger\",\"itemName\":\"dagger\",\"displayName\":\"Dagger\",\"qty\":3,\"maxQty\":25,\"attackData\":[{\"name\":\"dagger0\","
			+ "\"actualDamage\":21,\"actualDamageAir\":19,\"createObjectForce\":{\"x\":45,\"y\":1.15,\"z\":0},\"createObjectLifeTime\":3,\"createObjectColliderDuration\":3,"
			+ "\"createObjectKillWhenHit\":true,\"createObjectUseLocator\":true,\"createObjectUseLocatorRotation\":false,\"createObjectLocator\":\"throwItem\"}]}";
		/// <summary>
		/// A full stack of 9 bombs, so the label reads "9/9" until a throw. Its actual damage of 39
		/// is what the damage-number check later matches (any number from 30 to 49).
		/// </summary>
		const string Bomb = "{\"name\":\"bomb\",\"itemName\":\"bomb\",\"displayName\":\"Bomb\",\"qty\":9,\"maxQty\":9,\"attackData\":[{\"name\":\"bomb\","
			+ "\"actualDamage\":39,\"actualDamageAir\":35,\"hitDown\":true,\"createObjectForce\":{\"x\":5,\"y\":2.75,\"z\":0},\"createObjectAttackType\":6,"
			+ "\"createObjectLifeTime\":5,\"createObjectUseLocator\":true,\"createObjectUseLocatorRotation\":false,\"createObjectLocator\":\"throwItem\","
			+ "\"createObjectColliderStart\":0.05,\"createObjectColliderDuration\":0.6}]}";
		/// <summary>
		/// The ward item. Its qty of 2 is used up by the two wearings in the buff test, leaving 0
		/// in the saved file.
		/// </summary>
		const string Ring = "{\"name\":\"Protection\",\"itemName\":\"ProtectionRing\",\"displayName\":\"Protection Ring\",\"qty\":2,\"maxQty\":5,\"chargeTime\":1.25,"
			+ "\"attackData\":[{\"name\":\"RestoreBase\",\"offsetParticle\":[{\"x\":0,\"y\":0,\"z\":0}],\"createObjectAttackType\":10,\"createObjectLifeTime\":5,"
			+ "\"createObjectUseLocatorRotation\":false,\"createObjectLocator\":\"throwItem\",\"createObjectFlip\":false,\"createObjectColliderDuration\":0}]}";
		/// <summary>
		/// Its frost object lives 16 units; the buff test expects it present one dump after use and
		/// gone four bomb dumps later.
		/// </summary>
		const string IceBlast = "{\"name\":\"iceblast\",\"itemName\":\"iceblastScroll\",\"displayName\":\"Ice Blast\",\"qty\":2,\"maxQty\":5,\"attackData\":[{"
			+ "\"name\":\"iceblast\",\"actualMagicDamage\":15,\"offsetParticle\":[{\"x\":0,\"y\":-1.7,\"z\":0}],\"createObjectAttackType\":8,\"createObjectLifeTime\":16,"
			+ "\"createObjectFlip\":false,\"createObjectUseLocator\":true,\"createObjectUseLocatorRotation\":false,\"createObjectLocator\":\"throwItem\","
			+ "\"createObjectColliderStart\":0.15,\"createObjectColliderDuration\":0.35,\"attackForce\":[{\"x\":5,\"y\":0,\"z\":0}]}]}";

		/// <summary>A continued game in Stage1-1 with Swordsman at level 10 carrying these items.</summary>
		static Start Prepared(params string[] items)
		{
			// The saved game is continued, not new, so the character file written below is what
			// the stage loads.
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"Stage1-1\",\"selectedCharacter\":\"Swordsman\",\"isNewGame\":false}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{}}}");
			// showDamage is on so hits leave lblDamage(Clone) labels in the dumps for the bomb
			// check to read.
			File.WriteAllText(start.DataFile("basicSettings"), "{\"showDamage\":true}");
			// Items are joined in the order given, which sets the first selected item and the
			// order of itemsList read back in the saved file.
			File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":10,\"lp\":2,\"maxLp\":5,\"inventory\":{\"itemsList\":[" + string.Join(",", items) + "]}}");
			return start;
		}

		/// <summary>
		/// Title frames, Continue, then 360 frames through Loading before any input.
		/// </summary>
		static readonly string[] IntoTheStage = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360" };

		static string Value(string dump, string widget)
		{
			// Returns the quoted text of the first line reading WIDGET [Type "text"], or "" when
			// none matches. Escaping lets names such as lblDamage(Clone) match literally.
			return Regex.Match(dump, Regex.Escape(widget) + " \\[\\w+ \"([^\"]*)\"").Groups[1].Value;
		}

		/// <summary>
		/// Parsing "" throws, so a missing bar fails the test at this call.
		/// </summary>
		static float Bar(string dump, string bar) { return float.Parse(Value(dump, bar), CultureInfo.InvariantCulture); }

		/// <summary>Rounds of walking right, up, down and left over the fight, with these attacks each way.</summary>
		static IEnumerable<string> Rounds(int count, string[] attacks)
		{
			// Each round yields a right pass then a left pass. Each pass is a walk, the attacks,
			// up, the attacks, down, the attacks, then up. With two attack lines that is
			// 1+2+1+2+1+2+1 = 10 lines, so 20 lines per round.
			for (int i = 0; i < count; i++)
				foreach (string walk in new[] { "Horizontal 1", "Horizontal -1" })
					foreach (string line in new[] { "axis " + walk + " 20" }.Concat(attacks).Concat(new[] { "axis Vertical 1 10" }).Concat(attacks)
						.Concat(new[] { "axis Vertical -1 20" }).Concat(attacks).Concat(new[] { "axis Vertical 1 10" }))
						yield return line;
		}

		/// <summary>Bombs thrown toward the fight, a dump after each while its damage numbers show.</summary>
		static IEnumerable<string> Bombs(int count)
		{
			// The one-frame nudge right turns the player toward the fight before the throw. Each
			// bomb adds exactly one dump, so Bombs(6) adds dumps 7 to 12.
			for (int i = 0; i < count; i++)
				foreach (string line in new[] { "axis Horizontal 1 1", "press Throw_Item", "frames 30", "dump" }) yield return line;
		}

		[Fact]
		public void ItemsArePickedUpChosenFromTheMenuAndThrown()
		{
			using (Start start = Prepared(Dagger, Bomb))
			{
				// Dumps in order: 0 after the special attack, 1 with the crate broken, 2 after the
				// pick-up, 3 with bombs chosen, 4 after dropping them, 5 after taking them back, 6
				// with the menu open; the bomb dumps follow.
				List<string> script = new List<string>(IntoTheStage)
				{
					"press Special_Attack", "frames 60", "dump",
					// To the crate, break it, and take what it drops.
					"axis Horizontal 1 27", "press Attack", "frames 90", "dump",
					"press Attack", "frames 30", "dump",
					// Item Menu held, the stick left: the bombs; Jump with the menu open drops them.
					"hold Item_Menu 5", "hold Item_Menu+Horizontal=-1 5", "dump",
					"hold Item_Menu+Jump 3", "frames 90", "dump",
					"axis Horizontal 1 24", "press Attack", "frames 30", "dump",
					"hold Item_Menu 5", "dump", "frames 2",
					"axis Horizontal 1 50",
				};
				script.AddRange(Bombs(6));
				string output = start.Run(script.ToArray());

				string[] dumps = Dumps(output);
				// The special attack spends SP, so the bar falls below 0.7.
				Assert.True(Bar(dumps[0], "spBar") < 0.7f, dumps[0]);
				Assert.Contains("  sp_s [", dumps[1]);
				Assert.DoesNotContain("crate [", dumps[1]);
				Assert.DoesNotContain("  sp_s [", dumps[2]);
				// The sp_s pick-up raises the bar by 0.15 of the maximum, compared to two
				// decimals.
				Assert.Equal(Bar(dumps[1], "spBar") + 0.15f, Bar(dumps[2], "spBar"), 2);
				Assert.Equal("3/25", Value(dumps[1], "lblqty"));
				Assert.Equal("9/9", Value(dumps[3], "lblqty"));
				// The dropped bombs lie as bomb(Clone), and the selection falls back to the
				// dagger's 3/25.
				Assert.Contains("  bomb(Clone) [", dumps[4]);
				Assert.Equal("3/25", Value(dumps[4], "lblqty"));
				Assert.DoesNotContain("  bomb(Clone) [", dumps[5]);
				// Dump 6 has the menu open, so its own qty text shows the recovered full stack.
				Assert.Contains("qty [TextMeshProUGUI \"9/9\"]", dumps[6]);
				Assert.Equal("9/9", Value(dumps[6], "lblqty"));
				Assert.Contains("bomb on floor", output);
				// The bombs' blasts struck soldiers: damage numbers of a bomb (39, give or take).
				Assert.Contains(dumps.Skip(7), d => Regex.IsMatch(d, "lblDamage\\(Clone\\) \\[UILabel \"[34]\\d\""));
				// After six throws the stack is no longer full.
				Assert.NotEqual("9/9", Value(dumps.Last(), "lblqty"));
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void BuffsLastTheirTimeAndTheStageEndTakesThemBack()
		{
			// Ring is first in the list, so the first Throw_Item wears the ward without opening
			// the menu.
			using (Start start = Prepared(Ring, IceBlast, Bomb))
			{
				// The ring is worn a second time after its first ward has run out.
				List<string> script = new List<string>(IntoTheStage)
				{
					"press Throw_Item", "frames 2400", "press Throw_Item", "frames 120", "dump",
					"axis Horizontal 1 40", "hold Item_Menu 5", "hold Item_Menu+Horizontal=-1 5", "frames 2",
					"axis Horizontal 1 25", "frames 20", "press Throw_Item", "frames 60", "dump",
					"hold Item_Menu 5", "hold Item_Menu+Vertical=-1 5", "frames 2",
				};
				script.AddRange(Bombs(4));
				script.AddRange(Rounds(12, new[] { "press Attack", "frames 16", "press Attack", "frames 16" }));
				script.AddRange(new[] { "frames 400", "dump" });
				string output = start.Run(script.ToArray());

				string[] dumps = Dumps(output);
				Assert.Contains("    ProtectionWard [BuffBase]", dumps[0]);
				Assert.Contains("    frost [frost]", dumps[1]);
				Assert.DoesNotContain("frost [frost]", dumps[5]);
				Assert.Contains("Enemy die and drop heal_s x1", output);
				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", dumps.Last());
				// Each ward's defence and endurance are given back once: by its time, or when the stage ends.
				JObject saved = JObject.Parse(File.ReadAllText(start.DataFile("Swordsman.json")));
				// DEF is 6 here and in the two-buff test, so each ward's bonus comes off exactly
				// once, whether its time ran out or the clear ended it.
				Assert.Equal(6, (int)saved["DEF"]);
				Assert.Equal(0f, (float)saved["maxAntiKnockdown"]);
				// Worked: the ring's 2 are both worn, giving 0; the ice blast's 2 are used once,
				// giving 1.
				Assert.Equal(new[] { 0, 1 }, saved["inventory"]["itemsList"].Take(2).Select(i => (int)i["qty"]));
				Assert.DoesNotContain("Error:", output);
			}
		}

		/// <summary>
		/// Same charge time and attack data as Ring, but under another name and itemName, so it
		/// gives the blessing instead of the ward.
		/// </summary>
		static readonly string HealRing = Ring.Replace("\"Protection\"", "\"HealRing\"").Replace("ProtectionRing", "HealRing");

		[Fact]
		public void TwoBuffsOnAtTheClearAreBothTakenBackBeforeTheCharacterIsSaved()
		{
			// HealRing comes first, so the first throw gives the blessing; the menu moved left
			// then selects the ward for the second.
			using (Start start = Prepared(HealRing, Ring))
			{
				// The blessing, then the ward, just before the fight; the fight is won while both last.
				List<string> script = new List<string>(IntoTheStage)
				{
					"axis Horizontal 1 75", "press Throw_Item", "frames 100",
					"hold Item_Menu 5", "hold Item_Menu+Horizontal=-1 5", "frames 2", "press Throw_Item", "frames 100",
				};
				script.AddRange(Rounds(6, new[] { "press Attack", "frames 16", "press Attack", "frames 16", "press Attack", "frames 16" }));
				script.AddRange(new[] { "frames 600", "dump" });
				string output = start.Run(script.ToArray());

				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", Dumps(output).Last());
				JObject saved = JObject.Parse(File.ReadAllText(start.DataFile("Swordsman.json")));
				Assert.Equal(6, (int)saved["DEF"]);
				Assert.Equal(4, (int)saved["MGR"]);
				Assert.Equal(0f, (float)saved["maxAntiKnockdown"]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void AHealRingsBlessingRestoresHealthOnlyUntilItsTimeIsUp()
		{
			using (Start start = Prepared(HealRing))
			{
				// The blessing is given in the fight; a dump each second while the soldiers strike.
				List<string> script = new List<string>(IntoTheStage) { "axis Horizontal 1 80", "press Throw_Item" };
				// Sixty dumps, one every 60 frames, give the HP trace that is checked below.
				for (int i = 0; i < 60; i++) script.AddRange(new[] { "frames 60", "dump" });
				string output = start.Run(script.ToArray());

				float[] hp = Dumps(output).Select(d => Bar(d, "hpBar")).ToArray();
				// The bar rises at some step among the first 19; from dump 30 onward it never
				// rises. This bounds how long the blessing heals.
				Assert.Contains(Enumerable.Range(1, 19), i => hp[i] > hp[i - 1]);
				Assert.All(Enumerable.Range(31, 29), i => Assert.True(hp[i] <= hp[i - 1], string.Join(" ", hp)));
				Assert.True(hp.Last() < 1f);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void TheRollerTakesTheFirstRateAboveItsSeedElseTheLastAndTheDefaultRollNamesADrop()
		{
			// A rate of 0 is never above the seed. The first rate of 1 is, so sp_l wins every roll
			// and heal_l after it never does.
			List<dropItemPool> list = new List<dropItemPool>
			{
				new dropItemPool { item = DropItem.heal_m, dropRate = 0f },
				new dropItemPool { item = DropItem.sp_l, dropRate = 1f, dropMinQty = 2, dropMaxQty = 3 },
				new dropItemPool { item = DropItem.heal_l, dropRate = 1f },
			};
			List<dropItemResult> rolls = Enumerable.Range(0, 200).Select(i => itemRoller.RollItemAll(list)).ToList();
			Assert.All(rolls, r => Assert.Equal(DropItem.sp_l, r.item));
			// Over 200 rolls both 2 and 3 appear, so the quantity spans dropMinQty through
			// dropMaxQty inclusive.
			Assert.Equal(new[] { 2, 3 }, rolls.Select(r => r.qty).Distinct().OrderBy(q => q));

			// With every rate at 0 no entry beats the seed, so the last entry, sp_m, is taken.
			list = new List<dropItemPool> { new dropItemPool { item = DropItem.heal_s, dropRate = 0f, dropMinQty = 0, dropMaxQty = 0 }, new dropItemPool { item = DropItem.sp_m, dropRate = 0f } };
			dropItemResult fallback = itemRoller.RollItemAll(list);
			Assert.Equal(DropItem.sp_m, fallback.item);
			// The fallback quantity is 1 even though sp_m sets no minimum or maximum.
			Assert.Equal(1, fallback.qty);
			Assert.Null(itemRoller.RollItemAll(null));

			// HealingItemRate is static and shared, so it is saved here and restored in finally
			// for other tests.
			float rate = itemRoller.HealingItemRate;
			try
			{
				// A rate of 1 yields only heal_ drops; a rate of -1 yields only sp_ drops.
				itemRoller.HealingItemRate = 1f;
				Assert.All(Enumerable.Range(0, 50), i => Assert.StartsWith("heal_", itemRoller.RollDefaultItemAll().ToString()));
				itemRoller.HealingItemRate = -1f;
				Assert.All(Enumerable.Range(0, 50), i => Assert.StartsWith("sp_", itemRoller.RollDefaultItemAll().ToString()));
			}
			finally { itemRoller.HealingItemRate = rate; }
		}

		[Fact]
		public void RecoveryFillsByTheItemsShareOfTheMaximumAndStopsThere()
		{
			// Recovery fields in CharacterData are shares of the maximum, not points.
			CharacterControl c = new CharacterControl { maxHp = 200f, hp = 100f, maxSp = 50f, sp = 45f, maxLp = 3, lp = 3 };
			// Worked: HP is 100 + 0.15 × 200 = 130. SP would be 45 + 7.5 = 52.5 but is capped at
			// 50. Lives 3 + 1 are capped at maxLp 3.
			c.getRecoveryItem(new CharacterData { hp = 0.15f, sp = 0.15f, lp = 1 });
			Assert.Equal(130f, c.hp);
			Assert.Equal(50f, c.sp);
			Assert.Equal(3, c.lp);
			// 130 + 0.5 × 200 = 230, capped at the maximum of 200.
			c.getRecoveryItem(new CharacterData { hp = 0.5f });
			Assert.Equal(200f, c.hp);
		}
	}
}
