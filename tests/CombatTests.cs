// Fighting in Stage1-1 through the start, with the stage's soldiers (level 1: DEF 0) as targets
// and damage numbers shown (each hit that is not blocked shows one for 1.8 s): combos, the
// ultra's SP cost, blocking, air damage, knockdown and the invincibility after it, moving.
// The soldiers move and strike as their AI decides, so a test looks for its case among several.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class CombatTests
	{
		/// <summary>A character of that level continuing into Stage1-1, with damage numbers on.</summary>
		static Start Prepared(string character, int level = 1)
		{
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"Stage1-1\",\"selectedCharacter\":\"" + character + "\",\"isNewGame\":true}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{}}}");
			File.WriteAllText(start.DataFile(character + ".json"), "{\"level\":" + level + "}");
			File.WriteAllText(start.DataFile("basicSettings"), "{\"showDamage\":true}");
			return start;
		}

		static readonly string[] ToTheStart = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360" };
		/// <summary>Into the fight: the soldiers spawn to the right and come at the player.</summary>
		static readonly string[] IntoTheFight = ToTheStart.Concat(new[] { "axis Horizontal 1 80" }).ToArray();

		static double Bar(string dump, string bar)
		{
			return double.Parse(Regex.Match(dump, bar + " \\[UISlider \"([\\d.]+)\"").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>The damage numbers in the order they appeared: each dump lists the live ones, oldest first, after those seen before.</summary>
		static List<int> DamageNumbers(string output)
		{
			List<int> seen = new List<int>(), before = new List<int>();
			foreach (string dump in Dumps(output))
			{
				List<int> now = Regex.Matches(dump, "lblDamage\\(Clone\\) \\[UILabel \"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToList();
				int gone = Enumerable.Range(0, before.Count + 1).First(k => before.Skip(k).SequenceEqual(now.Take(before.Count - k)));
				seen.AddRange(now.Skip(before.Count - gone));
				before = now;
			}
			return seen;
		}

		/// <summary>Whether n is what a hit of damage factor d by strength str takes off a soldier: str * d within 5%, rounded down.</summary>
		static bool Deals(int n, int str, double d) { return n >= (int)(str * d * 0.95) && n <= (int)(str * d * 1.05); }

		[Theory]
		[InlineData("Swordsman", 10, 0.55, 0.55, 0.85)]
		[InlineData("Monk", 9, 0.45, 0.45, 0.6)]
		[InlineData("Dwarf", 11, 0.62, 0.62, 0.85)]
		public void AttackPressesPlayTheComboAndEachHitTakesItsDamage(string character, int str, double attack1, double attack2, double attack3)
		{
			using (Start start = Prepared(character))
			{
				// Into the fight and back to its left edge, then Attack pressed every 10 frames (a press
				// during an attack does nothing), a dump every third; facing left in the middle third,
				// in case the soldiers went round.
				List<string> script = new List<string>(ToTheStart) { "axis Horizontal 1 100", "axis Horizontal -1 80", "axis Horizontal 1 2" };
				for (int i = 1; i <= 60; i++)
				{
					script.AddRange(new[] { "press Attack", "frames 8", "press Attack", "frames 8", "press Attack", "frames 8", "dump" });
					if (i % 20 == 0) script.AddRange(new[] { "frames 24", i == 20 ? "axis Horizontal -1 3" : "axis Horizontal 1 3" });
				}
				List<int> numbers = DamageNumbers(start.Run(script.ToArray()));

				// attack1, attack2 and attack3 land in turn; the soldiers' hits on the player may come between.
				double[] combo = { attack1, attack2, attack3 };
				int next = 0;
				foreach (int n in numbers) if (next < 3 && Deals(n, str, combo[next])) next++;
				Assert.True(next == 3, string.Join(",", numbers));
			}
		}

		[Fact]
		public void UltraCostsItsSpAndIsRefusedWithoutEnough()
		{
			using (Start start = Prepared("Dwarf"))
			{
				// The Dwarf's ultra throws four bombs for 35 of its 45 SP; its cooldown is over at the second try.
				string output = start.Run(ToTheStart.Concat(new[] { "press Special_Attack", "frames 90", "dump", "frames 120", "press Special_Attack", "frames 90", "dump" }).ToArray());
				string[] dumps = Dumps(output);
				Assert.Equal(4, Regex.Matches(output, "bomb on floor").Count);
				Assert.Equal(10.0 / 45, Bar(dumps[0], "spBar"), 3);
				Assert.Equal(10.0 / 45, Bar(dumps[1], "spBar"), 3);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void BlockedHitsDoNoDamage()
		{
			using (Start start = Prepared("Dwarf"))
			{
				// The Dwarf blocks in turns while the soldiers come in and strike, a dump before and after each block.
				List<string> script = new List<string>(IntoTheFight) { "frames 90" };
				for (int i = 0; i < 8; i++) script.AddRange(new[] { "dump", "hold Action 60", "dump", "frames 70" });
				string[] dumps = Dumps(start.Run(script.ToArray()));

				// A block during which hits were blocked (logged after the dump before it) and no HP lost, at EP's cost.
				Assert.Contains(Enumerable.Range(0, dumps.Length / 2).Select(i => 2 * i), i => dumps[i].Contains("player0 has block the attack!")
					&& Bar(dumps[i], "hpBar") == Bar(dumps[i + 1], "hpBar") && Bar(dumps[i + 1], "epBar") < Bar(dumps[i], "epBar"));
			}
		}

		[Fact]
		public void ASoldierInTheAirTakesTheAirDamage()
		{
			using (Start start = Prepared("Dwarf", 11))
			{
				// A bomb's explosion throws the soldiers up, a later one finds them in the air: of STR 23,
				// 0.7 on the ground, 0.6 in the air. The level 11 Dwarf has SP for two ultras.
				string output = start.Run(IntoTheFight.Concat(new[] { "frames 130", "press Special_Attack", "frames 45", "dump", "frames 80", "press Special_Attack", "frames 45", "dump" }).ToArray());
				List<int> numbers = DamageNumbers(output);
				Assert.Contains(numbers, n => Deals(n, 23, 0.7));
				Assert.Contains(numbers, n => Deals(n, 23, 0.6));
			}
		}

		[Fact]
		public void AKnockedDownPlayerGetsUpInvincible()
		{
			using (Start start = Prepared("Swordsman"))
			{
				// Standing among the soldiers: their finisher knocks the Swordsman down; he gets up
				// invincible for 3 s (120 frames, the stage runs at 1.5 times speed).
				List<string> script = new List<string>(IntoTheFight);
				for (int i = 0; i < 30; i++) script.AddRange(new[] { "frames 30", "dump" });
				string output = start.Run(script.ToArray());

				MatchCollection ups = Regex.Matches(output, "Set character player0 invincible for 3 seconds.");
				Assert.True(ups.Count > 0, output);
				Assert.True(Bar(Dumps(output.Substring(0, ups[0].Index)).Last(), "hpBar") < 1);
				foreach (Match up in ups)
				{
					string[] after = Dumps(output.Substring(up.Index));
					if (after.Length > 2) Assert.Equal(Bar(after[0], "hpBar"), Bar(after[2], "hpBar"));
				}
			}
		}

		[Fact]
		public void ADodgeCostsEpWalkingNothingAndADoubleTapRunsAtEpsCost()
		{
			using (Start start = Prepared("Monk"))
			{
				// A dodge back to the start's left edge; a walk from there stays short of the fight's
				// trigger, a double tap runs into it.
				string output = start.Run(ToTheStart.Concat(new[] { "axis Horizontal -1 2", "press Action", "frames 4", "dump", "frames 120",
					"axis Horizontal 1 60", "frames 4", "dump", "axis Horizontal 1 4", "frames 4", "axis Horizontal 1 40", "frames 30", "dump" }).ToArray());
				string[] dumps = Dumps(output);
				Assert.Equal(0.75, Bar(dumps[0], "epBar"), 2);
				Assert.Equal(1, Bar(dumps[1], "epBar"));
				Assert.DoesNotContain("left edge set.leftEdge/fight1", output.Substring(0, output.IndexOf(dumps[1])));
				Assert.Contains("left edge set.leftEdge/fight1", dumps[1]);
				Assert.True(Bar(dumps[2], "epBar") < 0.9);
			}
		}
	}
}
