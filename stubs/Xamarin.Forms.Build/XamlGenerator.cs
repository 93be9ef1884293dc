// Stand-in for the Xamarin.Forms build task (not served here): generates x:Name fields and InitializeComponent for each XAML x:Class.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace Xamarin.Forms.Build
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        private const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        private const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const string XNs2006 = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly DiagnosticDescriptor ParseError = new DiagnosticDescriptor("XFG001", "XAML parse error",
            "Cannot read XAML file {0}: {1}", "Xamarin.Forms.Build", DiagnosticSeverity.Warning, true);

        private sealed class NamedElement
        {
            public string Name;
            public string TypeName;
            public string Modifier;
        }

        private sealed class XamlClass
        {
            public string Path;
            public string ClassName;
            public string RootTypeName;
            public List<NamedElement> Names = new List<NamedElement>();
            public string Error;
        }

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider
                .Where(f => f.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((f, token) => Parse(f.Path, f.GetText(token)?.ToString()))
                .Where(c => c != null)
                .Collect();
            context.RegisterSourceOutput(files.Combine(context.CompilationProvider), (spc, pair) => Emit(spc, pair.Left, pair.Right));
        }

        private static XamlClass Parse(string path, string text)
        {
            if (text == null)
            {
                return null;
            }
            try
            {
                var doc = XDocument.Parse(text);
                var root = doc.Root;
                var cls = root.Attribute(XName.Get("Class", XNs))?.Value ?? root.Attribute(XName.Get("Class", XNs2006))?.Value;
                if (cls == null)
                {
                    return null;
                }
                var result = new XamlClass { Path = path, ClassName = cls, RootTypeName = TypeName(root) };
                Collect(root, result, true);
                return result;
            }
            catch (XmlException e)
            {
                return new XamlClass { Path = path, Error = e.Message };
            }
        }

        private static void Collect(XElement element, XamlClass result, bool isRoot)
        {
            var local = element.Name.LocalName;
            if (!isRoot && !local.Contains(".") && (local == "DataTemplate" || local == "ControlTemplate"))
            {
                return;
            }
            var name = element.Attribute(XName.Get("Name", XNs))?.Value ?? element.Attribute(XName.Get("Name", XNs2006))?.Value;
            if (name != null && !isRoot)
            {
                var modifier = element.Attribute(XName.Get("FieldModifier", XNs))?.Value;
                result.Names.Add(new NamedElement { Name = name, TypeName = TypeName(element), Modifier = modifier });
            }
            foreach (var child in element.Elements())
            {
                Collect(child, result, false);
            }
        }

        private static string TypeName(XElement element)
        {
            var ns = element.Name.NamespaceName;
            var local = element.Name.LocalName;
            string clrNs;
            if (ns == FormsNs)
            {
                clrNs = "Xamarin.Forms";
            }
            else if (ns.StartsWith("clr-namespace:"))
            {
                clrNs = ns.Substring("clr-namespace:".Length).Split(';')[0].Trim();
            }
            else if (ns == XNs || ns == XNs2006)
            {
                return XType(local);
            }
            else
            {
                return null;
            }
            var full = clrNs + "." + local;
            var args = element.Attribute(XName.Get("TypeArguments", XNs))?.Value;
            if (args != null)
            {
                var resolved = args.Split(',').Select(a => ResolvePrefixed(a.Trim(), element)).ToList();
                return full + "`" + resolved.Count + "[" + string.Join(",", resolved) + "]";
            }
            return full;
        }

        private static string ResolvePrefixed(string qualified, XElement scope)
        {
            var colon = qualified.IndexOf(':');
            var prefix = colon > 0 ? qualified.Substring(0, colon) : "";
            var local = colon > 0 ? qualified.Substring(colon + 1) : qualified;
            var ns = prefix.Length == 0 ? scope.GetDefaultNamespace().NamespaceName : scope.GetNamespaceOfPrefix(prefix)?.NamespaceName;
            if (ns == XNs || ns == XNs2006)
            {
                return XType(local);
            }
            if (ns == FormsNs)
            {
                return "Xamarin.Forms." + local;
            }
            if (ns != null && ns.StartsWith("clr-namespace:"))
            {
                return ns.Substring("clr-namespace:".Length).Split(';')[0].Trim() + "." + local;
            }
            return local;
        }

        private static string XType(string local)
        {
            switch (local)
            {
                case "Boolean": return "System.Boolean";
                case "Double": return "System.Double";
                case "Int32": return "System.Int32";
                case "Int64": return "System.Int64";
                case "Single": return "System.Single";
                case "String": return "System.String";
                case "Object": return "System.Object";
                case "TimeSpan": return "System.TimeSpan";
                default: return "System." + local;
            }
        }

        private static string Display(string metadataName, Compilation compilation)
        {
            if (metadataName == null)
            {
                return "global::System.Object";
            }
            var tick = metadataName.IndexOf('`');
            if (tick > 0)
            {
                var open = metadataName.IndexOf('[');
                var args = metadataName.Substring(open + 1, metadataName.Length - open - 2).Split(',');
                return "global::" + metadataName.Substring(0, tick) + "<" + string.Join(", ", args.Select(a => Display(a, compilation))) + ">";
            }
            if (compilation.GetTypeByMetadataName(metadataName) == null && metadataName.StartsWith("Xamarin.Forms."))
            {
                var alt = "Xamarin.Forms.Xaml." + metadataName.Substring("Xamarin.Forms.".Length);
                if (compilation.GetTypeByMetadataName(alt) != null)
                {
                    metadataName = alt;
                }
            }
            return "global::" + metadataName;
        }

        private static void Emit(SourceProductionContext context, ImmutableArray<XamlClass> classes, Compilation compilation)
        {
            var done = new HashSet<string>();
            foreach (var xaml in classes.OrderBy(c => c.Path, StringComparer.Ordinal))
            {
                if (xaml.Error != null)
                {
                    context.ReportDiagnostic(Diagnostic.Create(ParseError, Location.None, xaml.Path, xaml.Error));
                    continue;
                }
                if (!done.Add(xaml.ClassName))
                {
                    continue;
                }
                var symbol = compilation.GetTypeByMetadataName(xaml.ClassName);
                if (symbol != null && symbol.GetMembers("InitializeComponent").Length > 0)
                {
                    continue;
                }
                var dot = xaml.ClassName.LastIndexOf('.');
                var ns = dot > 0 ? xaml.ClassName.Substring(0, dot) : null;
                var name = xaml.ClassName.Substring(dot + 1);
                var isElement = false;
                for (var t = symbol?.BaseType; t != null; t = t.BaseType)
                {
                    if (t.ToDisplayString() == "Xamarin.Forms.Element")
                    {
                        isElement = true;
                    }
                }
                // Like XamlG, the root element is the base class when the code-behind names none.
                var needsBase = symbol == null || symbol.BaseType == null || symbol.BaseType.SpecialType == SpecialType.System_Object;
                var baseType = needsBase ? " : " + Display(xaml.RootTypeName, compilation) : "";
                if (needsBase)
                {
                    var root = compilation.GetTypeByMetadataName(xaml.RootTypeName ?? "");
                    for (var t = root; t != null; t = t.BaseType)
                    {
                        if (t.ToDisplayString() == "Xamarin.Forms.Element")
                        {
                            isElement = true;
                        }
                    }
                }
                var sb = new StringBuilder();
                sb.AppendLine("// <auto-generated>Generated by Xamarin.Forms.Build from " + Path.GetFileName(xaml.Path) + "</auto-generated>");
                sb.AppendLine("#pragma warning disable");
                if (ns != null)
                {
                    sb.AppendLine("namespace " + ns);
                    sb.AppendLine("{");
                }
                sb.AppendLine("    partial class " + name + baseType);
                sb.AppendLine("    {");
                var fields = xaml.Names.Where(n => symbol == null || symbol.GetMembers(n.Name).Length == 0).GroupBy(n => n.Name).Select(g => g.First()).ToList();
                foreach (var field in fields)
                {
                    sb.AppendLine("        " + Modifier(field.Modifier) + " " + Display(field.TypeName, compilation) + " " + field.Name + ";");
                }
                sb.AppendLine("        private void InitializeComponent()");
                sb.AppendLine("        {");
                sb.AppendLine("            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(" + name + "));");
                if (isElement)
                {
                    foreach (var field in fields)
                    {
                        sb.AppendLine("            " + field.Name + " = global::Xamarin.Forms.NameScopeExtensions.FindByName<" + Display(field.TypeName, compilation) + ">(this, \"" + field.Name + "\");");
                    }
                }
                sb.AppendLine("        }");
                sb.AppendLine("    }");
                if (ns != null)
                {
                    sb.AppendLine("}");
                }
                context.AddSource(xaml.ClassName + ".xaml.g.cs", SourceText.From(sb.ToString(), Encoding.UTF8));
            }
        }

        private static string Modifier(string modifier)
        {
            switch ((modifier ?? "private").ToLowerInvariant())
            {
                case "public":
                    return "public";
                case "internal":
                case "notpublic":
                    return "internal";
                case "protected":
                    return "protected";
                default:
                    return "private";
            }
        }
    }
}
