// Stand-in for Xamarin.Forms (not served here): XAML attributes, service interfaces and the built-in markup extensions.
using System;
using System.Reflection;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2,
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath = null)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }

    public class XmlLineInfo : IXmlLineInfo
    {
        public XmlLineInfo()
        {
        }

        public XmlLineInfo(int linenumber, int lineposition)
        {
            LineNumber = linenumber;
            LinePosition = lineposition;
        }

        public int LineNumber { get; }

        public int LinePosition { get; }

        public bool HasLineInfo()
        {
            return LineNumber > 0;
        }
    }

    public class XamlParseException : Exception
    {
        /// <summary>
        /// In this stub the message is kept exactly as given. Xamarin.Forms prefixes it with the
        /// line and position when the line info has them.
        /// </summary>
        public XamlParseException(string message, IXmlLineInfo xmlInfo, Exception innerException = null)
            : base(message, innerException)
        {
            XmlInfo = xmlInfo;
        }

        public IXmlLineInfo XmlInfo { get; }
    }

    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }

        object TargetProperty { get; }
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null);

        bool TryResolve(string qualifiedTypeName, out Type type);
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    public interface IXmlLineInfoProvider
    {
        IXmlLineInfo XmlLineInfo { get; }
    }

    [ContentProperty(nameof(Key))]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        /// <summary>
        /// A null Key is not checked in this stub and goes straight to the lookups. Xamarin.Forms
        /// throws a XamlParseException asking for a key.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var context = (serviceProvider as XamlServiceProvider)?.Context;
            if (context != null)
            {
                return context.FindStaticResource(Key, serviceProvider as XamlServiceProvider);
            }
            object value = null;
            if (Application.Current?.Resources.TryGetValue(Key, out value) == true)
            {
                return value;
            }
            throw new XamlParseException($"StaticResource not found for key {Key}", null);
        }
    }

    [ContentProperty(nameof(Key))]
    public sealed class DynamicResourceExtension : IMarkupExtension<Xamarin.Forms.Internals.DynamicResource>
    {
        public string Key { get; set; }

        /// <summary>
        /// This stub builds a DynamicResource even when Key is null. Xamarin.Forms throws a
        /// XamlParseException when no key is given.
        /// </summary>
        public Xamarin.Forms.Internals.DynamicResource ProvideValue(IServiceProvider serviceProvider)
        {
            return new Xamarin.Forms.Internals.DynamicResource(Key);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    [ContentProperty(nameof(Path))]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;

        public BindingMode Mode { get; set; } = BindingMode.Default;

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public string StringFormat { get; set; }

        public object Source { get; set; }

        public string UpdateSourceEventName { get; set; }

        public object TargetNullValue { get; set; }

        public object FallbackValue { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
            {
                UpdateSourceEventName = UpdateSourceEventName,
                FallbackValue = FallbackValue,
                TargetNullValue = TargetNullValue,
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    [ContentProperty(nameof(Path))]
    public sealed class TemplateBindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;

        public BindingMode Mode { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public string StringFormat { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new TemplateBinding(Path, Mode, Converter, ConverterParameter, StringFormat);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    [ContentProperty(nameof(Name))]
    public sealed class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var provider = serviceProvider?.GetService(typeof(IReferenceProvider)) as IReferenceProvider;
            var value = provider?.FindByName(Name);
            if (value == null)
            {
                throw new ForwardReferenceException(Name);
            }
            return value;
        }
    }

    internal sealed class ForwardReferenceException : Exception
    {
        public ForwardReferenceException(string name) : base($"Can not find the object referenced by `{name}`")
        {
        }
    }

    [ContentProperty(nameof(Member))]
    public sealed class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = serviceProvider?.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
            var dot = Member?.LastIndexOf('.') ?? -1;
            if (resolver == null || dot <= 0)
            {
                throw new XamlParseException($"Syntax for x:Static is [Member=][prefix:]typeName.staticMemberName: {Member}", null);
            }
            var type = resolver.Resolve(Member.Substring(0, dot), serviceProvider);
            var name = Member.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var field = type.GetField(name, flags);
            if (field != null)
            {
                return field.GetValue(null);
            }
            var prop = type.GetProperty(name, flags);
            if (prop != null)
            {
                return prop.GetValue(null);
            }
            throw new XamlParseException($"No static member found for {Member}", null);
        }
    }

    [ContentProperty(nameof(TypeName))]
    public sealed class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }

        public Type ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = serviceProvider?.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
            return resolver?.Resolve(TypeName, serviceProvider) ?? Type.GetType(TypeName, true);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    public sealed class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }

    [ContentProperty(nameof(Items))]
    public sealed class ArrayExtension : IMarkupExtension<Array>
    {
        public Type Type { get; set; }

        public System.Collections.IList Items { get; } = new System.Collections.ArrayList();

        public Array ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing Type falls back to an object array in this stub. Xamarin.Forms throws an
            // InvalidOperationException because x:Array needs its Type.
            var array = Array.CreateInstance(Type ?? typeof(object), Items.Count);
            for (var i = 0; i < Items.Count; i++)
            {
                array.SetValue(Items[i], i);
            }
            return array;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    [ContentProperty(nameof(Default))]
    public sealed class OnPlatformExtension : IMarkupExtension
    {
        public object Default { get; set; }

        public object Android { get; set; }

        public object iOS { get; set; }

        public object UWP { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // This stub always takes Android, falling back to Default, whatever the running
            // platform, so the iOS and UWP values are never used. Xamarin.Forms picks the value
            // that matches the current platform.
            var value = Android ?? Default;
            return Converter != null ? Converter.Convert(value, typeof(object), ConverterParameter, System.Globalization.CultureInfo.CurrentUICulture) : value;
        }
    }
}

namespace Xamarin.Forms.Xaml.Internals
{
    public static class XamlLoader
    {
        /// <summary>When set and returning text for a type, that text is loaded instead of the embedded resource.</summary>
        public static Func<Type, string> XamlFileProvider { get; set; }
    }
}

namespace Xamarin.Forms.Internals
{
    public static class ResourceLoader
    {
        public static Func<AssemblyName, string, string> ResourceProvider { get; set; }

        public static bool CanProvideContentFor(ResourceLoadingQuery rlq)
        {
            return ResourceProvider != null;
        }

        public sealed class ResourceLoadingQuery
        {
            public AssemblyName AssemblyName { get; set; }

            public string ResourcePath { get; set; }

            public object Instance { get; set; }
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class iOS
    {
    }
}
