// Stand-in for Xamarin.Forms (not served here): the runtime XAML loader behind InitializeComponent.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var provided = Internals.XamlLoader.XamlFileProvider?.Invoke(callingType);
            if (provided != null)
            {
                XamlLoader.Load(view, provided, callingType.Assembly, callingType.FullName + ".xaml");
                return view;
            }
            var resource = XamlLoader.FindResourceForClass(callingType);
            if (resource == null)
            {
                throw new XamlParseException($"No embedded XAML resource with x:Class=\"{callingType.FullName}\" in {callingType.Assembly.GetName().Name}", null);
            }
            XamlLoader.Load(view, XamlLoader.ReadResource(callingType.Assembly, resource), callingType.Assembly, resource);
            return view;
        }

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            XamlLoader.Load(view, xaml, Assembly.GetCallingAssembly(), "(string)");
            return view;
        }
    }

    internal static class XamlLoader
    {
        internal const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        internal const string XNs2009 = "http://schemas.microsoft.com/winfx/2009/xaml";
        internal const string XNs2006 = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string McNs = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        private const string DesignNs = "http://xamarin.com/schemas/2014/forms/design";

        private static readonly ConcurrentDictionary<Assembly, Dictionary<string, string>> _classIndex = new ConcurrentDictionary<Assembly, Dictionary<string, string>>();
        private static readonly ConcurrentDictionary<string, Type> _typeCache = new ConcurrentDictionary<string, Type>();
        private static readonly ConditionalWeakTable<object, object> _loaded = new ConditionalWeakTable<object, object>();

        internal static string ReadResource(Assembly assembly, string name)
        {
            using (var stream = assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private static IEnumerable<string> XamlResources(Assembly assembly)
        {
            return assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase));
        }

        private static Dictionary<string, string> Index(Assembly assembly)
        {
            return _classIndex.GetOrAdd(assembly, a =>
            {
                var index = new Dictionary<string, string>();
                foreach (var name in XamlResources(a).OrderBy(n => n, StringComparer.Ordinal))
                {
                    try
                    {
                        using (var reader = XmlReader.Create(a.GetManifestResourceStream(name)))
                        {
                            reader.MoveToContent();
                            var cls = reader.GetAttribute("Class", XNs2009) ?? reader.GetAttribute("Class", XNs2006);
                            if (cls != null && !index.ContainsKey(cls))
                            {
                                index[cls] = name;
                            }
                        }
                    }
                    catch (XmlException)
                    {
                    }
                }
                return index;
            });
        }

        internal static string FindResourceForClass(Type type)
        {
            return Index(type.Assembly).TryGetValue(type.FullName, out var name) ? name : null;
        }

        internal static void Load(object root, string xaml, Assembly assembly, string resourceName)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                throw new XamlParseException($"{resourceName}({e.LineNumber},{e.LinePosition}): {e.Message}", new XmlLineInfo(e.LineNumber, e.LinePosition), e);
            }
            _loaded.AddOrUpdate(root, resourceName);
            var context = new LoadContext(assembly, resourceName, root);
            if (root is Element element)
            {
                element.NameScopeMap = context.NameScope;
            }
            context.Populate(root, doc.Root);
            context.RunDeferred();
        }

        internal static ResourceDictionary LoadResourceDictionary(string path, Assembly assembly, IXmlLineInfo lineInfo, string fromResource = null)
        {
            var resource = ResolveResourcePath(path, assembly, fromResource);
            if (resource != null)
            {
                var xaml = ReadResource(assembly, resource);
                var cls = XDocument.Parse(xaml).Root.Attribute(XName.Get("Class", XNs2009))?.Value;
                var type = cls == null ? null : assembly.GetType(cls);
                if (type != null && typeof(ResourceDictionary).IsAssignableFrom(type))
                {
                    return CreateDictionary(type);
                }
                var dictionary = new ResourceDictionary();
                Load(dictionary, xaml, assembly, resource);
                return dictionary;
            }
            var stem = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
            var byName = assembly.GetTypes().FirstOrDefault(t => t.Name == stem && typeof(ResourceDictionary).IsAssignableFrom(t) && !t.IsAbstract);
            if (byName != null)
            {
                return CreateDictionary(byName);
            }
            throw new XamlParseException($"{fromResource ?? "(code)"}({lineInfo?.LineNumber ?? 0},{lineInfo?.LinePosition ?? 0}): Resource '{path}' not found in {assembly.GetName().Name}", lineInfo);
        }

        private static ResourceDictionary CreateDictionary(Type type)
        {
            var dictionary = (ResourceDictionary)Activator.CreateInstance(type);
            if (!_loaded.TryGetValue(dictionary, out _) && FindResourceForClass(type) != null)
            {
                dictionary.LoadFromXaml(type);
            }
            return dictionary;
        }

        private static string Normalize(string s)
        {
            var sb = new StringBuilder();
            foreach (var c in s)
            {
                sb.Append(char.IsLetterOrDigit(c) || c == '.' ? char.ToLowerInvariant(c) : '_');
            }
            return sb.ToString();
        }

        private static string ResolveResourcePath(string path, Assembly assembly, string fromResource)
        {
            var all = XamlResources(assembly).ToList();
            if (all.Contains(path))
            {
                return path;
            }
            var segments = new List<string>();
            foreach (var part in path.Replace('\\', '/').Split('/'))
            {
                if (part == "..")
                {
                    segments.Add("..");
                }
                else if (part.Length > 0 && part != ".")
                {
                    segments.Add(part);
                }
            }
            var ups = segments.Count(s => s == "..");
            var suffix = Normalize(string.Join(".", segments.Where(s => s != "..")));
            var candidates = all.Where(n => Normalize(n) == suffix || Normalize(n).EndsWith("." + suffix)).ToList();
            if (candidates.Count == 0)
            {
                return null;
            }
            if (fromResource == null || candidates.Count == 1)
            {
                return candidates[0];
            }
            var from = Normalize(fromResource);
            var stemmed = from.EndsWith(".xaml") ? from.Substring(0, from.Length - 5) : from;
            var dir = stemmed.Substring(0, stemmed.LastIndexOf('.') + 1);
            for (var i = 0; i < ups && dir.Length > 0; i++)
            {
                var trimmed = dir.TrimEnd('.');
                dir = trimmed.Substring(0, trimmed.LastIndexOf('.') + 1);
            }
            var exact = candidates.FirstOrDefault(n => Normalize(n) == dir + suffix);
            if (exact != null)
            {
                return exact;
            }
            return candidates.OrderByDescending(n => CommonPrefix(Normalize(n), from)).First();
        }

        private static int CommonPrefix(string a, string b)
        {
            var i = 0;
            while (i < a.Length && i < b.Length && a[i] == b[i])
            {
                i++;
            }
            return i;
        }

        internal static Type ResolveType(string ns, string name, Assembly callingAssembly, IList<Type> typeArguments = null)
        {
            var arity = typeArguments?.Count ?? 0;
            var key = ns + "|" + name + "|" + arity + "|" + callingAssembly.FullName;
            if (!_typeCache.TryGetValue(key, out var type))
            {
                type = ResolveTypeCore(ns, name, callingAssembly, arity);
                if (type != null)
                {
                    _typeCache[key] = type;
                }
            }
            if (type != null && arity > 0)
            {
                type = type.MakeGenericType(typeArguments.ToArray());
            }
            return type;
        }

        private static Type ResolveTypeCore(string ns, string name, Assembly callingAssembly, int arity)
        {
            var clrName = arity > 0 ? name + "`" + arity : name;
            if (ns == XNs2009 || ns == XNs2006)
            {
                switch (name)
                {
                    case "String": return typeof(string);
                    case "Object": return typeof(object);
                    case "Boolean": return typeof(bool);
                    case "Byte": return typeof(byte);
                    case "Int16": return typeof(short);
                    case "Int32": return typeof(int);
                    case "Int64": return typeof(long);
                    case "Single": return typeof(float);
                    case "Double": return typeof(double);
                    case "Decimal": return typeof(decimal);
                    case "Char": return typeof(char);
                    case "TimeSpan": return typeof(TimeSpan);
                    case "DateTime": return typeof(DateTime);
                    case "Uri": return typeof(Uri);
                    case "Array": return typeof(ArrayExtension);
                    case "Null": return typeof(NullExtension);
                    case "Type": return typeof(TypeExtension);
                    case "Static": return typeof(StaticExtension);
                    case "Reference": return typeof(ReferenceExtension);
                    default: return null;
                }
            }
            var forms = typeof(Element).Assembly;
            if (ns == FormsNs)
            {
                return forms.GetType("Xamarin.Forms." + clrName) ?? forms.GetType("Xamarin.Forms.Xaml." + clrName)
                    ?? (arity == 0 ? forms.GetType("Xamarin.Forms.Xaml." + name + "Extension") : null);
            }
            if (ns == null || !ns.StartsWith("clr-namespace:"))
            {
                return null;
            }
            string clrNs = null;
            string assemblyName = null;
            foreach (var part in ns.Substring("clr-namespace:".Length).Split(';'))
            {
                var trimmed = part.Trim();
                if (trimmed.StartsWith("assembly="))
                {
                    assemblyName = trimmed.Substring("assembly=".Length);
                }
                else if (clrNs == null)
                {
                    clrNs = trimmed;
                }
            }
            var full = clrNs + "." + clrName;
            var fullExt = arity == 0 ? clrNs + "." + name + "Extension" : null;
            foreach (var assembly in CandidateAssemblies(assemblyName, callingAssembly))
            {
                var t = assembly.GetType(full) ?? (fullExt != null ? assembly.GetType(fullExt) : null);
                if (t != null)
                {
                    return t;
                }
            }
            if (clrNs == "System")
            {
                return Type.GetType(full);
            }
            return null;
        }

        private static IEnumerable<Assembly> CandidateAssemblies(string assemblyName, Assembly calling)
        {
            var seen = new HashSet<Assembly>();
            if (assemblyName != null)
            {
                Assembly named = null;
                try
                {
                    named = Assembly.Load(new AssemblyName(assemblyName));
                }
                catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
                {
                }
                if (named != null && seen.Add(named))
                {
                    yield return named;
                }
            }
            if (seen.Add(calling))
            {
                yield return calling;
            }
            foreach (var reference in calling.GetReferencedAssemblies())
            {
                Assembly loaded = null;
                try
                {
                    loaded = Assembly.Load(reference);
                }
                catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
                {
                }
                if (loaded != null && seen.Add(loaded))
                {
                    yield return loaded;
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && seen.Add(assembly))
                {
                    yield return assembly;
                }
            }
        }

        internal static bool IsIgnorableNamespace(string ns)
        {
            return ns == McNs || ns == DesignNs || ns == "http://www.w3.org/2000/xmlns/";
        }
    }

    internal sealed class XamlServiceProvider : IServiceProvider, IProvideValueTarget, IRootObjectProvider, IXamlTypeResolver, IReferenceProvider, IXmlLineInfoProvider
    {
        public XamlServiceProvider(LoadContext context, XElement element, object target, object property)
        {
            Context = context;
            Element = element;
            TargetObject = target;
            TargetProperty = property;
        }

        public LoadContext Context { get; }

        public XElement Element { get; }

        public object TargetObject { get; }

        public object TargetProperty { get; }

        public object RootObject => Context.Root;

        public IXmlLineInfo XmlLineInfo => Element;

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
        {
            return Context.ResolveTypeName(qualifiedTypeName, Element);
        }

        public bool TryResolve(string qualifiedTypeName, out Type type)
        {
            try
            {
                type = Context.ResolveTypeName(qualifiedTypeName, Element);
                return true;
            }
            catch (XamlParseException)
            {
                type = null;
                return false;
            }
        }

        // A template's references also reach the names of the XAML that holds it, as the page's names.
        public object FindByName(string name)
        {
            for (var context = Context; context != null; context = context.Outer)
            {
                if (context.NameScope.TryGetValue(name, out var value))
                {
                    return value;
                }
            }
            return null;
        }
    }

    internal sealed class LoadContext
    {
        private readonly Assembly _assembly;
        private readonly string _resourceName;
        private readonly List<object> _ancestors = new List<object>();
        private readonly List<Action> _deferred = new List<Action>();

        public LoadContext(Assembly assembly, string resourceName, object root)
        {
            _assembly = assembly;
            _resourceName = resourceName;
            Root = root;
        }

        public object Root { get; }

        public LoadContext Outer { get; private set; }

        public Dictionary<string, object> NameScope { get; private set; } = new Dictionary<string, object>();

        private XamlParseException Error(IXmlLineInfo info, string message, Exception inner = null)
        {
            var line = info?.LineNumber ?? 0;
            var position = info?.LinePosition ?? 0;
            return new XamlParseException($"{_resourceName}({line},{position}): {message}", new XmlLineInfo(line, position), inner);
        }

        public void RunDeferred()
        {
            foreach (var action in _deferred.ToList())
            {
                action();
            }
            _deferred.Clear();
        }

        // ---------- types ----------

        public Type ResolveTypeName(string qualified, XElement scope)
        {
            var colon = qualified.IndexOf(':');
            var prefix = colon > 0 ? qualified.Substring(0, colon) : "";
            var local = colon > 0 ? qualified.Substring(colon + 1) : qualified;
            var ns = prefix.Length == 0 ? scope.GetDefaultNamespace().NamespaceName : scope.GetNamespaceOfPrefix(prefix)?.NamespaceName;
            var type = ns == null ? null : XamlLoader.ResolveType(ns, local, _assembly);
            if (type == null && ns != null && local.Contains('.'))
            {
                var parts = local.Split('.');
                var outer = XamlLoader.ResolveType(ns, parts[0], _assembly);
                type = outer?.GetNestedType(parts[1]);
            }
            return type ?? throw Error(scope, $"Type {qualified} not found in xmlns {ns}");
        }

        private Type ResolveElementType(XElement element)
        {
            var typeArgs = element.Attribute(XName.Get("TypeArguments", XamlLoader.XNs2009)) ?? element.Attribute(XName.Get("TypeArguments", XamlLoader.XNs2006));
            List<Type> args = null;
            if (typeArgs != null)
            {
                args = typeArgs.Value.Split(',').Select(a => ResolveTypeName(a.Trim(), element)).ToList();
            }
            var type = XamlLoader.ResolveType(element.Name.NamespaceName, element.Name.LocalName, _assembly, args);
            return type ?? throw Error(element, $"Type {element.Name.LocalName} not found in xmlns {element.Name.NamespaceName}");
        }

        // ---------- elements ----------

        public object Create(XElement element)
        {
            var type = ResolveElementType(element);
            object instance;
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(DateTime) || type == typeof(Uri))
            {
                return ConvertString(element.Value, type, element, null);
            }
            if (!element.HasElements && !string.IsNullOrWhiteSpace(element.Value) && !typeof(IMarkupExtension).IsAssignableFrom(type)
                && element.Attributes().All(a => a.IsNamespaceDeclaration || a.Name.NamespaceName == XamlLoader.XNs2009 || a.Name.NamespaceName == XamlLoader.XNs2006)
                && ContentPropertyName(type) == null)
            {
                return ConvertString(element.Value.Trim(), type, element, null);
            }
            // Only x:Arguments passed to a constructor is supported in this stub. An
            // x:FactoryMethod attribute is skipped along with the other x: attributes, unlike
            // Xamarin.Forms, which calls the named static factory method with those arguments.
            var ctor = type.GetConstructor(Type.EmptyTypes);
            var args = element.Elements(XName.Get("Arguments", XamlLoader.XNs2009)).SelectMany(a => a.Elements()).ToList();
            if (args.Count > 0)
            {
                var values = args.Select(Create).ToArray();
                instance = Activator.CreateInstance(type, values);
            }
            else if (ctor != null || type.IsValueType)
            {
                try
                {
                    instance = Activator.CreateInstance(type);
                }
                catch (TargetInvocationException e)
                {
                    throw Error(element, $"Failed to create {type.FullName}: {e.InnerException?.Message}", e.InnerException);
                }
            }
            else if (type.GetConstructor(new[] { typeof(Type) }) != null && element.Attribute("TargetType") != null)
            {
                instance = Activator.CreateInstance(type, ResolveTypeName(element.Attribute("TargetType").Value, element));
            }
            else
            {
                throw Error(element, $"No parameterless constructor for {type.FullName}");
            }
            // a template selector is an ordinary object whose property elements hold its templates
            if (instance is ElementTemplate template && !(instance is DataTemplateSelector))
            {
                SetTemplate(template, element);
                RegisterName(element, instance);
                return instance;
            }
            Populate(instance, element);
            // A markup extension written as an element gives its value, as in attribute syntax.
            return instance is IMarkupExtension extension ? extension.ProvideValue(new XamlServiceProvider(this, element, null, null)) : instance;
        }

        private void SetTemplate(ElementTemplate template, XElement element)
        {
            var content = element.Elements().FirstOrDefault(e => !e.Name.LocalName.Contains('.'));
            if (content == null)
            {
                return;
            }
            var ancestors = _ancestors.ToList();
            template.LoadTemplate = () =>
            {
                var inner = new LoadContext(_assembly, _resourceName, Root) { Outer = this };
                inner._ancestors.AddRange(ancestors);
                var result = inner.Create(content);
                if (result is Element e)
                {
                    e.NameScopeMap = inner.NameScope;
                }
                inner.RunDeferred();
                return result;
            };
        }

        private void RegisterName(XElement element, object instance)
        {
            var name = element.Attribute(XName.Get("Name", XamlLoader.XNs2009))?.Value ?? element.Attribute(XName.Get("Name", XamlLoader.XNs2006))?.Value;
            if (name == null)
            {
                return;
            }
            if (NameScope.ContainsKey(name))
            {
                throw Error(element, $"An element with the name \"{name}\" already exists in this NameScope");
            }
            NameScope[name] = instance;
            if (instance is Element e && e.StyleId == null)
            {
                e.StyleId = name;
            }
        }

        public void Populate(object instance, XElement element)
        {
            RegisterName(element, instance);
            _ancestors.Add(instance);
            try
            {
                var children = element.Elements().Where(e => !IsDirectiveElement(e)).ToList();
                var resourcesFirst = children.Where(c => c.Name.LocalName.EndsWith(".Resources")).ToList();
                foreach (var child in resourcesFirst)
                {
                    SetPropertyElement(instance, child);
                }
                foreach (var attribute in element.Attributes())
                {
                    ApplyAttribute(instance, element, attribute);
                }
                var content = new List<XNode>();
                foreach (var node in element.Nodes())
                {
                    if (node is XElement child)
                    {
                        if (IsDirectiveElement(child) || resourcesFirst.Contains(child))
                        {
                            continue;
                        }
                        if (child.Name.LocalName.Contains('.'))
                        {
                            SetPropertyElement(instance, child);
                            continue;
                        }
                        AddContent(instance, element, Create(child), child);
                    }
                    else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value))
                    {
                        AddContent(instance, element, text.Value.Trim(), element);
                    }
                }
            }
            finally
            {
                _ancestors.RemoveAt(_ancestors.Count - 1);
            }
        }

        private static bool IsDirectiveElement(XElement e)
        {
            return e.Name.NamespaceName == XamlLoader.XNs2009 && e.Name.LocalName == "Arguments";
        }

        private bool IsIgnorable(XAttribute attribute)
        {
            var ns = attribute.Name.NamespaceName;
            if (attribute.IsNamespaceDeclaration || XamlLoader.IsIgnorableNamespace(ns))
            {
                return true;
            }
            if (ns.Length == 0)
            {
                return false;
            }
            for (var e = attribute.Parent; e != null; e = e.Parent)
            {
                var ignorable = e.Attribute(XName.Get("Ignorable", "http://schemas.openxmlformats.org/markup-compatibility/2006"));
                if (ignorable != null)
                {
                    foreach (var prefix in ignorable.Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (attribute.Parent.GetNamespaceOfPrefix(prefix)?.NamespaceName == ns)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void ApplyAttribute(object instance, XElement element, XAttribute attribute)
        {
            if (IsIgnorable(attribute))
            {
                return;
            }
            var ns = attribute.Name.NamespaceName;
            var local = attribute.Name.LocalName;
            if (ns == XamlLoader.XNs2009 || ns == XamlLoader.XNs2006)
            {
                return;
            }
            if (instance is ElementTemplate)
            {
                return;
            }
            if (local == "TargetType" && (instance is Style || instance is TriggerBase))
            {
                return;
            }
            try
            {
                ApplyAttributeCore(instance, element, attribute);
            }
            catch (ForwardReferenceException)
            {
                _deferred.Add(() =>
                {
                    try
                    {
                        ApplyAttributeCore(instance, element, attribute);
                    }
                    catch (ForwardReferenceException e)
                    {
                        throw Error(attribute, e.Message, e);
                    }
                });
            }
        }

        private void ApplyAttributeCore(object instance, XElement element, XAttribute attribute)
        {
            var local = attribute.Name.LocalName;
            Type owner;
            string name;
            var dot = local.IndexOf('.');
            if (dot > 0)
            {
                var ns = attribute.Name.NamespaceName.Length == 0 ? element.GetDefaultNamespace().NamespaceName : attribute.Name.NamespaceName;
                owner = XamlLoader.ResolveType(ns, local.Substring(0, dot), _assembly)
                    ?? throw Error(attribute, $"Type {local.Substring(0, dot)} not found in xmlns {ns}");
                name = local.Substring(dot + 1);
            }
            else
            {
                if (attribute.Name.NamespaceName.Length > 0)
                {
                    throw Error(attribute, $"Attribute {attribute.Name} is not understood");
                }
                owner = instance.GetType();
                name = local;
                if (instance is ResourceDictionary rd && name == "Source")
                {
                    var path = attribute.Value;
                    rd.SetAndLoadSourceFromXaml(new Uri(path, UriKind.RelativeOrAbsolute), XamlLoader.LoadResourceDictionary(path, _assembly, attribute, _resourceName));
                    return;
                }
                var evt = FindEvent(owner, name);
                if (evt != null)
                {
                    HookEvent(instance, evt, attribute.Value, attribute);
                    return;
                }
            }
            var value = ProvideAttributeValue(attribute.Value, element, instance, owner, name, attribute);
            SetMember(instance, owner, name, value, attribute);
        }

        private static EventInfo FindEvent(Type type, string name)
        {
            return type.GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
        }

        private void HookEvent(object instance, EventInfo evt, string handlerName, IXmlLineInfo info)
        {
            MethodInfo method = null;
            for (var t = Root.GetType(); t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethod(handlerName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            if (method == null)
            {
                throw Error(info, $"No method {handlerName} found on type {Root.GetType().FullName}");
            }
            Delegate handler;
            try
            {
                handler = Delegate.CreateDelegate(evt.EventHandlerType, Root, method);
            }
            catch (ArgumentException e)
            {
                throw Error(info, $"Method {handlerName} does not match event {evt.Name}", e);
            }
            evt.AddEventHandler(instance, handler);
        }

        private object ProvideAttributeValue(string text, XElement element, object target, Type owner, string name, IXmlLineInfo info)
        {
            if (text.StartsWith("{}"))
            {
                return text.Substring(2);
            }
            if (text.StartsWith("{") && text.TrimEnd().EndsWith("}"))
            {
                var position = 0;
                return ParseMarkup(text.Trim(), ref position, element, target, FindBindableProperty(owner, name) ?? (object)name, info);
            }
            return text;
        }

        // ---------- markup extensions ----------

        private object ParseMarkup(string text, ref int position, XElement scope, object target, object property, IXmlLineInfo info)
        {
            position++;
            SkipSpaces(text, ref position);
            var start = position;
            while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '}' && text[position] != ',')
            {
                position++;
            }
            var typeName = text.Substring(start, position - start);
            var colon = typeName.IndexOf(':');
            var prefix = colon > 0 ? typeName.Substring(0, colon) : "";
            var local = colon > 0 ? typeName.Substring(colon + 1) : typeName;
            var ns = prefix.Length == 0 ? scope.GetDefaultNamespace().NamespaceName : scope.GetNamespaceOfPrefix(prefix)?.NamespaceName;
            var type = ns == null ? null : (XamlLoader.ResolveType(ns, local + "Extension", _assembly) ?? XamlLoader.ResolveType(ns, local, _assembly));
            if (type == null || !typeof(IMarkupExtension).IsAssignableFrom(type))
            {
                throw Error(info, $"Markup extension {typeName} not found");
            }
            var extension = Activator.CreateInstance(type);
            var positional = new List<object>();
            while (true)
            {
                SkipSpaces(text, ref position);
                if (position >= text.Length)
                {
                    throw Error(info, $"Markup extension {typeName} is not closed");
                }
                if (text[position] == '}')
                {
                    position++;
                    break;
                }
                if (text[position] == ',')
                {
                    position++;
                    continue;
                }
                string key = null;
                var save = position;
                var nameStart = position;
                while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_' || text[position] == '.' || text[position] == ':'))
                {
                    position++;
                }
                var candidate = text.Substring(nameStart, position - nameStart);
                SkipSpaces(text, ref position);
                if (position < text.Length && text[position] == '=' && candidate.Length > 0)
                {
                    key = candidate;
                    position++;
                    SkipSpaces(text, ref position);
                }
                else
                {
                    position = save;
                }
                object value;
                if (position < text.Length && text[position] == '{')
                {
                    value = ParseMarkup(text, ref position, scope, extension, key, info);
                }
                else
                {
                    value = ReadMarkupValue(text, ref position);
                }
                if (key == null)
                {
                    positional.Add(value);
                }
                else
                {
                    SetMember(extension, type, key, value, info);
                }
            }
            if (positional.Count > 0)
            {
                var content = ContentPropertyName(type) ?? throw Error(info, $"Markup extension {typeName} takes no positional argument");
                SetMember(extension, type, content, positional[0], info);
            }
            var provider = new XamlServiceProvider(this, scope, target, property);
            try
            {
                return ((IMarkupExtension)extension).ProvideValue(provider);
            }
            catch (XamlParseException e) when (e.XmlInfo == null)
            {
                throw Error(info, e.Message, e);
            }
        }

        private static void SkipSpaces(string text, ref int position)
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
            {
                position++;
            }
        }

        private static string ReadMarkupValue(string text, ref int position)
        {
            var sb = new StringBuilder();
            if (position < text.Length && text[position] == '\'')
            {
                position++;
                while (position < text.Length && text[position] != '\'')
                {
                    if (text[position] == '\\' && position + 1 < text.Length)
                    {
                        position++;
                    }
                    sb.Append(text[position++]);
                }
                position++;
                return sb.ToString();
            }
            var depth = 0;
            while (position < text.Length)
            {
                var c = text[position];
                if (depth == 0 && (c == ',' || c == '}'))
                {
                    break;
                }
                if (c == '{')
                {
                    depth++;
                }
                else if (c == '}')
                {
                    depth--;
                }
                else if (c == '\\' && position + 1 < text.Length)
                {
                    position++;
                    c = text[position];
                }
                sb.Append(c);
                position++;
            }
            return sb.ToString().Trim();
        }

        public object FindStaticResource(string key, XamlServiceProvider provider)
        {
            for (var i = _ancestors.Count - 1; i >= 0; i--)
            {
                var ancestor = _ancestors[i];
                ResourceDictionary resources = ancestor as ResourceDictionary ?? (ancestor as Element)?.OwnResources;
                if (resources != null && resources.TryGetValue(key, out var value))
                {
                    return value;
                }
            }
            if (provider?.TargetObject is Element target && target.TryGetResource(key, out var fromTree))
            {
                return fromTree;
            }
            if (Root is Element root && root.TryGetResource(key, out var fromRoot))
            {
                return fromRoot;
            }
            object appValue = null;
            if (Application.Current?.Resources.TryGetValue(key, out appValue) == true)
            {
                return appValue;
            }
            throw Error(provider?.Element, $"StaticResource not found for key {key}");
        }

        // ---------- members ----------

        internal static BindableProperty FindBindableProperty(Type owner, string name)
        {
            for (var t = owner; t != null; t = t.BaseType)
            {
                var field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(BindableProperty))
                {
                    return (BindableProperty)field.GetValue(null);
                }
                var prop = t.GetProperty(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (prop != null && prop.PropertyType == typeof(BindableProperty))
                {
                    return (BindableProperty)prop.GetValue(null);
                }
            }
            return null;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                {
                    return p;
                }
            }
            return null;
        }

        private void SetMember(object instance, Type owner, string name, object value, IXmlLineInfo info)
        {
            value = Reduce(value);
            var isAttached = !owner.IsInstanceOfType(instance);
            var bp = FindBindableProperty(owner, name);
            var clr = isAttached ? null : FindProperty(owner, name);
            if (bp != null && instance is BindableObject bindable)
            {
                if (value is BindingBase binding)
                {
                    bindable.SetBinding(bp, binding);
                    return;
                }
                if (value is Xamarin.Forms.Internals.DynamicResource dynamic)
                {
                    bindable.SetDynamicResource(bp, dynamic.Key);
                    return;
                }
                if (clr != null && !clr.CanWrite && IsCollection(clr.GetValue(instance)) && !(value is IList))
                {
                    AddToCollection(clr.GetValue(instance), value);
                    return;
                }
                var targetType = clr?.PropertyType ?? bp.ReturnType;
                bindable.SetValue(bp, ConvertValue(value, targetType, info, clr, instance));
                return;
            }
            if (isAttached)
            {
                var setter = owner.GetMethod("Set" + name, BindingFlags.Public | BindingFlags.Static);
                if (setter != null && setter.GetParameters().Length == 2)
                {
                    setter.Invoke(null, new[] { instance, ConvertValue(value, setter.GetParameters()[1].ParameterType, info, null, instance) });
                    return;
                }
                throw Error(info, $"No property, bindable property, or event found for '{owner.Name}.{name}' on {instance.GetType().Name}");
            }
            if (clr == null)
            {
                throw Error(info, $"No property, bindable property, or event found for '{name}' on {instance.GetType().FullName}");
            }
            if (!clr.CanWrite)
            {
                var existing = clr.GetValue(instance);
                if (IsCollection(existing))
                {
                    if (value is IEnumerable items && !(value is string))
                    {
                        foreach (var item in items)
                        {
                            AddToCollection(existing, item);
                        }
                    }
                    else
                    {
                        AddToCollection(existing, value);
                    }
                    return;
                }
                throw Error(info, $"Property {name} on {instance.GetType().Name} is read-only");
            }
            clr.SetValue(instance, ConvertValue(value, clr.PropertyType, info, clr, instance));
        }

        private static bool IsCollection(object collection)
        {
            return collection is IList || (collection != null && !(collection is string) && collection.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)));
        }

        private static void AddToCollection(object collection, object item)
        {
            if (collection is IList list)
            {
                list.Add(item);
                return;
            }
            var add = collection.GetType().GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)).GetMethod("Add");
            add.Invoke(collection, new[] { item });
        }

        private static object Reduce(object value)
        {
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(OnPlatform<>))
            {
                var op = value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static).First(m => m.Name == "op_Implicit");
                return op.Invoke(null, new[] { value });
            }
            return value;
        }

        private object ConvertValue(object value, Type type, IXmlLineInfo info, PropertyInfo clr, object instance)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is string s)
            {
                return ConvertString(s, type, info as XObject, clr, instance);
            }
            if (ValueConverter.TryConvert(value, type, out var converted))
            {
                return converted;
            }
            throw Error(info, $"Cannot assign {value.GetType().Name} to {type.Name}");
        }

        private object ConvertString(string s, Type type, XObject info, PropertyInfo clr, object instance = null)
        {
            var scope = info as XElement ?? (info as XAttribute)?.Parent;
            if (type == typeof(Type))
            {
                return ResolveTypeName(s.Trim(), scope);
            }
            if (type == typeof(BindableProperty))
            {
                return ResolvePropertyName(s.Trim(), scope, instance);
            }
            if (typeof(IList<string>).IsAssignableFrom(typeof(List<string>)) && type.IsAssignableFrom(typeof(List<string>)) && type != typeof(object))
            {
                return s.Split(',').Select(p => p.Trim()).ToList();
            }
            var converterName = clr?.GetCustomAttribute<TypeConverterAttribute>()?.ConverterTypeName
                ?? clr?.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>()?.ConverterTypeName;
            if (converterName != null)
            {
                var converter = Activator.CreateInstance(Type.GetType(converterName, true));
                if (converter is TypeConverter xf)
                {
                    return xf.ConvertFromInvariantString(s);
                }
                if (converter is System.ComponentModel.TypeConverter cm)
                {
                    return cm.ConvertFromInvariantString(s);
                }
            }
            if (StringConversion.TryConvert(s, type, out var result))
            {
                return result;
            }
            throw Error(info as IXmlLineInfo, $"Cannot convert \"{s}\" into {type.FullName}");
        }

        private BindableProperty ResolvePropertyName(string text, XElement scope, object instance)
        {
            var dot = text.LastIndexOf('.');
            Type owner;
            string name;
            if (dot > 0)
            {
                owner = ResolveTypeName(text.Substring(0, dot), scope);
                name = text.Substring(dot + 1);
            }
            else
            {
                owner = FindTargetType(instance) ?? throw Error(scope, $"Cannot resolve property {text}: no TargetType");
                name = text;
            }
            return FindBindableProperty(owner, name) ?? throw Error(scope, $"No BindableProperty {name} on {owner.FullName}");
        }

        private Type FindTargetType(object instance)
        {
            if (instance is Style s)
            {
                return s.TargetType;
            }
            if (instance is TriggerBase t)
            {
                return t.TargetType;
            }
            for (var i = _ancestors.Count - 1; i >= 0; i--)
            {
                if (_ancestors[i] is Style style)
                {
                    return style.TargetType;
                }
                if (_ancestors[i] is TriggerBase trigger)
                {
                    return trigger.TargetType;
                }
            }
            return null;
        }

        private static string ContentPropertyName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var attribute = t.GetCustomAttributes(false).FirstOrDefault(a => a.GetType().Name == "ContentPropertyAttribute");
                if (attribute != null)
                {
                    return (string)attribute.GetType().GetProperty("Name").GetValue(attribute);
                }
            }
            return null;
        }

        private void SetPropertyElement(object instance, XElement child)
        {
            var local = child.Name.LocalName;
            var dot = local.LastIndexOf('.');
            var owner = XamlLoader.ResolveType(child.Name.NamespaceName, local.Substring(0, dot), _assembly)
                ?? throw Error(child, $"Type {local.Substring(0, dot)} not found in xmlns {child.Name.NamespaceName}");
            var name = local.Substring(dot + 1);
            var values = new List<object>();
            var elements = child.Elements().ToList();
            _ancestors.Add(instance);
            try
            {
                foreach (var e in elements)
                {
                    values.Add(Create(e));
                }
            }
            finally
            {
                _ancestors.RemoveAt(_ancestors.Count - 1);
            }
            if (elements.Count == 0)
            {
                if (string.IsNullOrWhiteSpace(child.Value))
                {
                    return;
                }
                SetMember(instance, owner, name, child.Value.Trim(), child);
                return;
            }
            var attached = !owner.IsInstanceOfType(instance);
            var clr = attached ? null : FindProperty(owner, name);
            var existing = clr?.GetValue(instance);
            if (existing is ResourceDictionary dictionary && !(values.Count == 1 && values[0] is ResourceDictionary))
            {
                for (var i = 0; i < values.Count; i++)
                {
                    AddToDictionary(dictionary, values[i], elements[i]);
                }
                return;
            }
            if (values.Count == 1)
            {
                var single = Reduce(values[0]);
                if (attached || clr == null || (clr.CanWrite && (single == null || clr.PropertyType.IsInstanceOfType(single) || !IsCollection(existing))))
                {
                    SetMember(instance, owner, name, single, elements[0]);
                    return;
                }
            }
            if (IsCollection(existing))
            {
                foreach (var value in values)
                {
                    AddToCollection(existing, Reduce(value));
                }
                return;
            }
            throw Error(child, $"Cannot set property element {local}");
        }

        private void AddToDictionary(ResourceDictionary dictionary, object value, XElement element)
        {
            var key = element.Attribute(XName.Get("Key", XamlLoader.XNs2009))?.Value ?? element.Attribute(XName.Get("Key", XamlLoader.XNs2006))?.Value;
            if (key != null)
            {
                dictionary.Add(key, value);
            }
            else if (value is Style style)
            {
                dictionary.Add(style);
            }
            else if (value is ResourceDictionary merged)
            {
                dictionary.MergedDictionaries.Add(merged);
            }
            else
            {
                throw Error(element, "Resources in ResourceDictionary require an x:Key attribute");
            }
        }

        private void AddContent(object instance, XElement parent, object value, XElement element)
        {
            if (instance is ResourceDictionary dictionary)
            {
                AddToDictionary(dictionary, value, element);
                return;
            }
            var content = ContentPropertyName(instance.GetType());
            if (content != null)
            {
                var clr = FindProperty(instance.GetType(), content);
                var existing = clr?.GetValue(instance);
                var reduced = Reduce(value);
                if (IsCollection(existing) && !(clr.CanWrite && clr.PropertyType.IsInstanceOfType(reduced)))
                {
                    AddToCollection(existing, reduced);
                    return;
                }
                SetMember(instance, instance.GetType(), content, value, element);
                return;
            }
            if (instance is IList items)
            {
                items.Add(Reduce(value));
                return;
            }
            throw Error(element, $"{instance.GetType().Name} has no content property to hold {value?.GetType().Name ?? "text"}");
        }
    }
}
