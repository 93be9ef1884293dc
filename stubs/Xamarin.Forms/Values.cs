// Stand-in for Xamarin.Forms (not served here): value types, enums, image sources and string conversion.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public enum StackOrientation { Vertical, Horizontal }

    public enum TextAlignment { Start, Center, End }

    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    [Flags]
    public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }

    public enum Aspect { AspectFit, AspectFill, Fill }

    public enum NamedSize { Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption }

    [Flags]
    public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = 15 }

    public enum ScrollToPosition { MakeVisible, Start, Center, End }

    public enum ScrollBarVisibility { Default, Always, Never }

    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }

    public enum SeparatorVisibility { Default, None }

    public enum ListViewSelectionMode { None, Single }

    public enum ToolbarItemOrder { Default, Primary, Secondary }

    public enum FlexDirection { Column, ColumnReverse, Row, RowReverse }

    public enum FlexAlignItems { Stretch, Center, Start, End }

    public enum FlexAlignSelf { Auto, Stretch, Center, Start, End }

    public enum FlexJustify { Start = 1, Center, End, SpaceBetween, SpaceAround, SpaceEvenly }

    public enum FlexWrap { NoWrap, Wrap, Reverse }

    public enum FlexAlignContent { Stretch, Center, Start, End, SpaceBetween, SpaceAround, SpaceEvenly }

    public enum GridUnitType { Absolute, Star, Auto }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop, TV, Watch }

    public enum ReturnType { Default, Done, Go, Next, Search, Send }

    public struct Color
    {
        private readonly bool _isDefault;

        public Color(double r, double g, double b, double a)
        {
            // Here any color built with all four parts negative counts as the default. In
            // Xamarin.Forms only Color.Default is one, and these public constructors clamp
            // negative parts to zero.
            _isDefault = r < 0 && g < 0 && b < 0 && a < 0;
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Clamp(a);
            if (_isDefault)
            {
                R = G = B = A = -1;
            }
        }

        public Color(double r, double g, double b) : this(r, g, b, 1)
        {
        }

        public Color(double value) : this(value, value, value, 1)
        {
        }

        private static double Clamp(double v)
        {
            return v < 0 ? 0 : v > 1 ? 1 : v;
        }

        public double R { get; }

        public double G { get; }

        public double B { get; }

        public double A { get; }

        public bool IsDefault => _isDefault;

        public static Color Default => new Color(-1, -1, -1, -1);

        public static Color FromHex(string hex)
        {
            if (hex == null || hex.Length < 3)
            {
                return Default;
            }
            var h = hex.TrimStart('#');
            int P(int i, int n) => int.Parse(h.Substring(i, n), NumberStyles.HexNumber);
            switch (h.Length)
            {
                case 3:
                    return FromRgb(P(0, 1) * 17, P(1, 1) * 17, P(2, 1) * 17);
                case 4:
                    return FromRgba(P(1, 1) * 17, P(2, 1) * 17, P(3, 1) * 17, P(0, 1) * 17);
                case 6:
                    return FromRgb(P(0, 2), P(2, 2), P(4, 2));
                case 8:
                    return FromRgba(P(2, 2), P(4, 2), P(6, 2), P(0, 2));
                default:
                    return Default;
            }
        }

        public static Color FromRgb(int r, int g, int b)
        {
            return FromRgba(r, g, b, 255);
        }

        public static Color FromRgb(double r, double g, double b)
        {
            return new Color(r, g, b, 1);
        }

        public static Color FromRgba(int r, int g, int b, int a)
        {
            return new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        }

        public static Color FromRgba(double r, double g, double b, double a)
        {
            return new Color(r, g, b, a);
        }

        public Color MultiplyAlpha(double alpha)
        {
            return new Color(R, G, B, A * alpha);
        }

        public string ToHex()
        {
            int C(double v) => (int)Math.Round(v * 255);
            return $"#{C(A):X2}{C(R):X2}{C(G):X2}{C(B):X2}";
        }

        public static bool operator ==(Color a, Color b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Color a, Color b)
        {
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Color c && c._isDefault == _isDefault && c.R == R && c.G == G && c.B == B && c.A == A;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(R, G, B, A, _isDefault);
        }

        public override string ToString()
        {
            // For a non-default color this stub prints the #AARRGGBB hex form. Xamarin.Forms
            // prints a bracketed list of A, R, G, B, Hue, Saturation and Luminosity.
            return _isDefault ? "[Color: Default]" : ToHex();
        }

        public static readonly Color Accent = FromRgb(0x33, 0x99, 0xFF);
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color Blue = FromRgb(0, 0, 255);
        public static readonly Color DarkGray = FromRgb(169, 169, 169);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color LightGray = FromRgb(211, 211, 211);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color WhiteSmoke = FromRgb(245, 245, 245);
        public static readonly Color Yellow = FromRgb(255, 255, 0);
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public double HorizontalThickness => Left + Right;

        public double VerticalThickness => Top + Bottom;

        public static implicit operator Thickness(double uniformSize)
        {
            return new Thickness(uniformSize);
        }

        public static bool operator ==(Thickness a, Thickness b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Thickness a, Thickness b)
        {
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Thickness t && t.Left == Left && t.Top == Top && t.Right == Right && t.Bottom == Bottom;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Left, Top, Right, Bottom);
        }
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Distance(Point other)
        {
            return Math.Sqrt(Math.Pow(X - other.X, 2) + Math.Pow(Y - other.Y, 2));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{{X={0} Y={1}}}", X, Y);
        }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public struct SizeRequest
    {
        public SizeRequest(Size request) : this(request, request)
        {
        }

        public SizeRequest(Size request, Size minimum)
        {
            Request = request;
            Minimum = minimum;
        }

        public Size Request { get; set; }

        public Size Minimum { get; set; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }

        public bool Expands { get; set; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        /// <summary>
        /// No range check is made here. Xamarin.Forms throws an ArgumentException for a negative or
        /// NaN value.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }

        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;

        public bool IsAuto => GridUnitType == GridUnitType.Auto;

        public bool IsStar => GridUnitType == GridUnitType.Star;

        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

        public static implicit operator GridLength(double absoluteValue)
        {
            return new GridLength(absoluteValue);
        }
    }

    public struct FlexBasis
    {
        /// <summary>
        /// No range check is made here. Xamarin.Forms throws an ArgumentException for a negative
        /// length, or for a relative length above 1.
        /// </summary>
        public FlexBasis(float length, bool isRelative = false)
        {
            Length = length;
            IsRelative = isRelative;
            IsAuto = false;
        }

        public float Length { get; }

        public bool IsRelative { get; }

        public bool IsAuto { get; private set; }

        public static readonly FlexBasis Auto = new FlexBasis { IsAuto = true };

        public static implicit operator FlexBasis(float length)
        {
            return new FlexBasis(length);
        }
    }

    public class Keyboard
    {
        private readonly string _name;

        private Keyboard(string name)
        {
            _name = name;
        }

        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Plain { get; } = new Keyboard("Plain");
        public static Keyboard Chat { get; } = new Keyboard("Chat");
        public static Keyboard Email { get; } = new Keyboard("Email");
        public static Keyboard Numeric { get; } = new Keyboard("Numeric");
        public static Keyboard Telephone { get; } = new Keyboard("Telephone");
        public static Keyboard Text { get; } = new Keyboard("Text");
        public static Keyboard Url { get; } = new Keyboard("Url");

        public override string ToString()
        {
            return _name;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Enum)]
    public sealed class TypeConverterAttribute : Attribute
    {
        public TypeConverterAttribute(Type type)
        {
            ConverterTypeName = type.AssemblyQualifiedName;
        }

        public TypeConverterAttribute(string typeName)
        {
            ConverterTypeName = typeName;
        }

        public string ConverterTypeName { get; }
    }

    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public virtual object ConvertFromInvariantString(string value)
        {
            throw new NotImplementedException();
        }
    }

    public sealed class FileImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return value == null ? null : (FileImageSource)ImageSource.FromFile(value);
        }
    }

    public sealed class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            // A null string gives null in this stub, while the Xamarin.Forms converter throws an
            // InvalidOperationException.
            if (value == null)
            {
                return null;
            }
            return Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.Scheme != "file" ? ImageSource.FromUri(uri) : ImageSource.FromFile(value);
        }
    }

    public abstract class ImageSource : Element
    {
        /// <summary>
        /// Only a file source can report empty here. In Xamarin.Forms, a UriImageSource with no Uri
        /// and a StreamImageSource with no Stream also report empty.
        /// </summary>
        public bool IsEmpty => this is FileImageSource f ? string.IsNullOrEmpty(f.File) : false;

        public static ImageSource FromFile(string file)
        {
            return new FileImageSource { File = file };
        }

        /// <summary>
        /// A relative Uri is accepted here, while Xamarin.Forms throws an ArgumentException for
        /// one.
        /// </summary>
        public static ImageSource FromUri(Uri uri)
        {
            return new UriImageSource { Uri = uri };
        }

        public static ImageSource FromStream(Func<Stream> stream)
        {
            return new StreamImageSource { Stream = token => Task.FromResult(stream()) };
        }

        public static ImageSource FromResource(string resource, Assembly sourceAssembly = null)
        {
            var assembly = sourceAssembly ?? Assembly.GetCallingAssembly();
            return new StreamImageSource { Stream = token => Task.FromResult(assembly.GetManifestResourceStream(resource)), ResourceName = resource };
        }

        public static ImageSource FromResource(string resource, Type resolvingType)
        {
            return FromResource(resource, resolvingType.Assembly);
        }

        public static implicit operator ImageSource(string source)
        {
            return (ImageSource)new ImageSourceConverter().ConvertFromInvariantString(source);
        }

        public static implicit operator ImageSource(Uri uri)
        {
            return uri == null ? null : FromUri(uri);
        }
    }

    public sealed class FileImageSource : ImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(FileImageSource), null);

        public string File
        {
            get { return (string)GetValue(FileProperty); }
            set { SetValue(FileProperty, value); }
        }

        public static implicit operator FileImageSource(string file)
        {
            return file == null ? null : (FileImageSource)FromFile(file);
        }

        public static implicit operator string(FileImageSource file)
        {
            return file?.File;
        }

        public override string ToString()
        {
            return "File: " + File;
        }
    }

    public sealed class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }

        public bool CachingEnabled { get; set; } = true;

        public override string ToString()
        {
            return "Uri: " + Uri;
        }
    }

    public class StreamImageSource : ImageSource
    {
        public Func<CancellationToken, Task<Stream>> Stream { get; set; }

        internal string ResourceName { get; set; }

        public override string ToString()
        {
            return ResourceName != null ? "Resource: " + ResourceName : "Stream";
        }
    }

    internal static class StringConversion
    {
        public static bool TryConvert(string s, Type type, out object result)
        {
            result = null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            var t = s.Trim();
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object))
            {
                result = s;
                return true;
            }
            if (type == typeof(bool))
            {
                if (bool.TryParse(t, out var b))
                {
                    result = b;
                    return true;
                }
                return false;
            }
            if (type == typeof(double))
            {
                if (double.TryParse(t, NumberStyles.Float, inv, out var d))
                {
                    result = d;
                    return true;
                }
                if (Enum.TryParse<NamedSize>(t, out var named))
                {
                    result = Device.GetNamedSize(named, typeof(Label));
                    return true;
                }
                return false;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                try
                {
                    result = Convert.ChangeType(t, type, inv);
                    return true;
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    return false;
                }
            }
            if (type.IsEnum)
            {
                try
                {
                    result = Enum.Parse(type, t.Replace('|', ','), true);
                    return true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
            if (type == typeof(Color))
            {
                if (t.StartsWith("#"))
                {
                    result = Color.FromHex(t);
                    return true;
                }
                return TryStatic(t, type, out result);
            }
            if (type == typeof(Thickness))
            {
                var n = Numbers(t);
                if (n == null)
                {
                    return false;
                }
                result = n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : n.Length == 4 ? new Thickness(n[0], n[1], n[2], n[3]) : (object)null;
                return result != null;
            }
            if (type == typeof(GridLength))
            {
                if (t.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                {
                    result = GridLength.Auto;
                    return true;
                }
                if (t.EndsWith("*"))
                {
                    var v = t.Length == 1 ? 1 : double.Parse(t.Substring(0, t.Length - 1), inv);
                    result = new GridLength(v, GridUnitType.Star);
                    return true;
                }
                if (double.TryParse(t, NumberStyles.Float, inv, out var abs))
                {
                    result = new GridLength(abs);
                    return true;
                }
                return false;
            }
            if (type == typeof(FlexBasis))
            {
                if (t.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                {
                    result = FlexBasis.Auto;
                    return true;
                }
                if (t.EndsWith("%") && float.TryParse(t.TrimEnd('%'), NumberStyles.Float, inv, out var rel))
                {
                    result = new FlexBasis(rel / 100, true);
                    return true;
                }
                if (float.TryParse(t, NumberStyles.Float, inv, out var len))
                {
                    result = new FlexBasis(len);
                    return true;
                }
                return false;
            }
            if (type == typeof(Rectangle) || type == typeof(Point) || type == typeof(Size))
            {
                var n = Numbers(t);
                if (n == null)
                {
                    return false;
                }
                if (type == typeof(Rectangle) && n.Length == 4)
                {
                    result = new Rectangle(n[0], n[1], n[2], n[3]);
                }
                else if (type == typeof(Point) && n.Length == 2)
                {
                    result = new Point(n[0], n[1]);
                }
                else if (type == typeof(Size) && n.Length == 2)
                {
                    result = new Size(n[0], n[1]);
                }
                return result != null;
            }
            if (typeof(ImageSource).IsAssignableFrom(type))
            {
                result = type == typeof(FileImageSource) ? ImageSource.FromFile(t) : new ImageSourceConverter().ConvertFromInvariantString(t);
                return type.IsInstanceOfType(result);
            }
            if (type == typeof(Uri))
            {
                result = new Uri(t, UriKind.RelativeOrAbsolute);
                return true;
            }
            if (type == typeof(TimeSpan))
            {
                if (TimeSpan.TryParse(t, inv, out var ts))
                {
                    result = ts;
                    return true;
                }
                return false;
            }
            if (type == typeof(DateTime))
            {
                if (DateTime.TryParse(t, inv, DateTimeStyles.None, out var dt))
                {
                    result = dt;
                    return true;
                }
                return false;
            }
            if (type == typeof(Type))
            {
                result = Type.GetType(t);
                return result != null;
            }
            if (TryConverterAttribute(t, type, out result))
            {
                return true;
            }
            return TryStatic(t, type, out result);
        }

        private static double[] Numbers(string t)
        {
            var parts = t.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new double[parts.Length];
            for (var i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out result[i]))
                {
                    return null;
                }
            }
            return result;
        }

        private static bool TryConverterAttribute(string t, Type type, out object result)
        {
            result = null;
            string converterName = type.GetCustomAttribute<TypeConverterAttribute>()?.ConverterTypeName
                ?? type.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>()?.ConverterTypeName;
            if (converterName == null)
            {
                return false;
            }
            var converterType = Type.GetType(converterName);
            if (converterType == null)
            {
                return false;
            }
            var converter = Activator.CreateInstance(converterType);
            if (converter is TypeConverter xf)
            {
                result = xf.ConvertFromInvariantString(t);
                return true;
            }
            if (converter is System.ComponentModel.TypeConverter cm)
            {
                result = cm.ConvertFromInvariantString(t);
                return true;
            }
            return false;
        }

        private static bool TryStatic(string name, Type type, out object result)
        {
            result = null;
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null && type.IsAssignableFrom(field.FieldType))
            {
                result = field.GetValue(null);
                return true;
            }
            var prop = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (prop != null && type.IsAssignableFrom(prop.PropertyType))
            {
                result = prop.GetValue(null);
                return true;
            }
            return false;
        }
    }
}
