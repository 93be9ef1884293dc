// Stand-in for the BIOMECH ENGINE (SOUL) running sensor (not available here): the scenario file that drives it.
// One line a setting ("firmware B") or a stretch of motion ("run 60 cadence=172 vo=0.085 head=-5..-25");
// '#' starts a comment. A value is a number, a ramp "from..to" across the stretch, or "left/right" for a sided one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BiomechEngine
{
    public sealed class Scenario
    {
        private static readonly string[] States = { "stand", "walk", "run" };

        private readonly List<Stretch> _stretches = new List<Stretch>();

        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static Scenario Load(string path)
        {
            var scenario = new Scenario();
            var number = 0;
            foreach (var raw in File.ReadLines(path))
            {
                number++;
                var line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var state = Array.IndexOf(States, words[0].ToLowerInvariant());
                try
                {
                    if (state < 0)
                    {
                        scenario.Settings[words[0]] = line.Substring(words[0].Length).Trim();
                    }
                    else
                    {
                        scenario._stretches.Add(new Stretch(state, Number(words[1]), words.Skip(2).Select(w => w.Split('=', 2))
                            .ToDictionary(kv => kv[0].ToLowerInvariant(), kv => kv[1].Split('/').Select(Ramp).ToArray())));
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    throw new FormatException($"{path}:{number}: {raw}");
                }
            }
            return scenario;
        }

        /// <summary>The motion at a time (seconds from the start); standing still once the scenario is over.</summary>
        public Sample At(double seconds)
        {
            var start = 0.0;
            foreach (var stretch in _stretches)
            {
                if (seconds < start + stretch.Seconds)
                {
                    return new Sample(stretch, (seconds - start) / stretch.Seconds);
                }
                start += stretch.Seconds;
            }
            return new Sample(null, 0);
        }

        private static double Number(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static double[] Ramp(string text)
        {
            var ends = text.Split("..");
            return new[] { Number(ends[0]), Number(ends[ends.Length - 1]) };
        }

        internal sealed class Stretch
        {
            public Stretch(int state, double seconds, Dictionary<string, double[][]> values)
            {
                State = state;
                Seconds = seconds;
                Values = values;
            }

            public int State { get; }

            public double Seconds { get; }

            // name -> one or two sides -> from, to
            public Dictionary<string, double[][]> Values { get; }
        }

        public readonly struct Sample
        {
            private readonly Stretch _stretch;
            private readonly double _fraction;

            internal Sample(Stretch stretch, double fraction)
            {
                _stretch = stretch;
                _fraction = fraction;
            }

            /// <summary>0 standing, 1 walking, 2 running.</summary>
            public int State => _stretch?.State ?? 0;

            /// <summary>A value at this moment: side 0 is the left (or only) one, side 1 the right; 0 when the stretch gives none.</summary>
            public float Value(string name, int side = 0)
            {
                if (_stretch == null || !_stretch.Values.TryGetValue(name, out var sides))
                {
                    return 0;
                }
                var ramp = sides[Math.Min(side, sides.Length - 1)];
                return (float)(ramp[0] + (ramp[1] - ramp[0]) * _fraction);
            }
        }
    }
}
