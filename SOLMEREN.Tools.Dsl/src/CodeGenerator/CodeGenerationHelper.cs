/*
 * Turns the model held by this helper into C# source text using CodeDOM. Generate builds a fresh
 * compile unit, GenerateNamespaces fills it with one CodeDOM namespace per model namespace, and
 * GenerateCode renders the unit through the C# provider into a string. Stateful namespaces,
 * classes and attributes get extra custom attributes: a namespace's becomes an assembly-level
 * attribute, and a class's or field's is put on that declaration. GetTypeReference maps C# keyword
 * type names to framework types so the printed code uses the keywords. The model and provider are
 * set once in the constructor and shared by every call.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace SOLMEREN.Tools.Dsl.CodeGenerator
{
    /// <summary>
    /// Helper class to generate the Code from a model.
    /// </summary>
    public class CodeGenerationHelper
    {
        #region  Fields

        /// <summary>
        /// Used both to render the unit and, in GetTypeReference, to print a type's C# keyword for
        /// comparison.
        /// </summary>
        private CodeDomProvider _provider = null;
        /// <summary>
        /// Never null after construction, because the constructor rejects a null model.
        /// </summary>
        private Model _model = null;
        #endregion

        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeGenerationHelper"/> class.
        /// </summary>
        /// <param name="model">The model to generate the code from.</param>
        public CodeGenerationHelper(Model model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            _model = model;
            _provider = new CSharpCodeProvider();
        }

        #endregion

        #region  Methods

        /// <summary>
        /// Generates the code.
        /// </summary>
        public string Generate()
        {
            // A new unit per call, so calling Generate twice does not repeat namespaces or
            // assembly attributes.
            CodeCompileUnit unit = new CodeCompileUnit();

            GenerateNamespaces(unit);

            return GenerateCode(unit);
        }

        /// <summary>
        /// Generates the code.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public string GenerateCode(CodeCompileUnit unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }

            StringBuilder fileContent = new StringBuilder();
            using (StringWriter writer = new StringWriter(fileContent))
            {
                // Default generator options; the writer is disposed here, but the StringBuilder it
                // wrapped stays readable.
                _provider.GenerateCodeFromCompileUnit(unit, writer, new CodeGeneratorOptions());
            }

            return fileContent.ToString();
        }

        /// <summary>
        /// Generates the code of all namespaces.
        /// </summary>
        /// <param name="unit">The unit.</param>
        private void GenerateNamespaces(CodeCompileUnit unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }

            // A namespace with no classes or interfaces is still added, as an empty namespace.
            foreach (Namespace ns in _model.Namespaces)
            {
                CodeNamespace cns = new CodeNamespace(ns.Name);

                if (ns is StatefulNamespace)
                {
                    CodeAttributeDeclaration attrDecl = new CodeAttributeDeclaration();
                    // Set as a plain name, unlike the class and field attributes, which use a
                    // global type reference.
                    attrDecl.Name = "Core.solmeren.state.application.StatefulNamespace";
                    string id = (ns as StatefulNamespace).Identifier;
                    attrDecl.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(id)));
                    // The attribute goes to the whole assembly, one per stateful namespace, so two
                    // namespaces with the same identifier yield two identical attributes.
                    unit.AssemblyCustomAttributes.Add(attrDecl);
                }

                foreach (Class c in ns.Classes)
                {
                    GenerateClass(c, cns);
                }

                foreach (Interface i in ns.Interfaces)
                {
                    GenerateInterface(i, cns);
                }

                unit.Namespaces.Add(cns);
            }
        }

        /// <summary>
        /// Generates the class implementation.
        /// </summary>
        /// <param name="cls">The cls.</param>
        /// <param name="cNameSpace">The namespace</param>
        private void GenerateClass(Class cls, CodeNamespace cNameSpace)
        {
            if (cls == null)
            {
                throw new ArgumentNullException("cls");
            }
            if (cNameSpace == null)
            {
                throw new ArgumentNullException("cNameSpace");
            }

            CodeTypeDeclaration ctd = new CodeTypeDeclaration(cls.Name);
            ctd.TypeAttributes = System.Reflection.TypeAttributes.Public;
            // Partial, so the rendered type can be merged with other partial declarations of the
            // same name.
            ctd.IsPartial = true;

            // The superclass is added before the interfaces, matching C#'s rule that a base class
            // comes first in the base list.
            if (cls.SuperClass != null)
                ctd.BaseTypes.Add(cls.SuperClass.Name);


            foreach (Interface i in cls.Interfaces)
            {
                ctd.BaseTypes.Add(i.Name);
            }

            if (cls is StatefulClass)
            {
                CodeAttributeDeclaration attrDecl = new CodeAttributeDeclaration(new CodeTypeReference("Core.solmeren.state.application.StatefulApplication", CodeTypeReferenceOptions.GlobalReference));
                ctd.CustomAttributes.Add(attrDecl);
            }
            

            foreach (ClassOperation op in  cls.Operations)
            {                
                CodeMemberMethod method = new CodeMemberMethod();
                method.Name = op.Name;
                method.Attributes = MemberAttributes.Public;
                method.ReturnType = GetTypeReference(op.Type);
                // For example, op.Type "int" maps to System.Int32, which is not System.Void, so a
                // throw body is added; "void" maps to System.Void and gets an empty body.
                if (method.ReturnType.BaseType != typeof(void).FullName) // a body of the generated class must return
                    method.Statements.Add(new CodeThrowExceptionStatement(new CodeObjectCreateExpression(typeof(NotImplementedException))));
                
                ctd.Members.Add(method);
            }

            foreach (Attribute att in cls.Attributes)
            {
                GenerateField(att, ctd);
            }

            // Each association link becomes a field named after the link and typed by the target
            // class name, with CodeDOM's default member attributes.
            ReadOnlyCollection < ClassHasAssociatedClasses> links = ClassHasAssociatedClasses.GetLinksToAssociations(cls);

            foreach (ClassHasAssociatedClasses link in links)
            {
                CodeMemberField cmf = new CodeMemberField(link.TargetClass.Name, link.Name);
                ctd.Members.Add(cmf);
            }

            cNameSpace.Types.Add(ctd);            
        }

        private void GenerateField(Attribute att, CodeTypeDeclaration ctdecl)
        {
            // No visibility is set, so the field keeps CodeDOM's default member attributes.
            CodeMemberField cmf = new CodeMemberField(GetTypeReference(att.Type), att.Name);

            if (att is StatefulAttribute) {
                  CodeAttributeDeclaration attrDecl = new CodeAttributeDeclaration(new CodeTypeReference("Core.solmeren.state.application.StatefulComponent", CodeTypeReferenceOptions.GlobalReference));
                  string id = (att as StatefulAttribute).Identifier;
                  attrDecl.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(id)));
                  cmf.CustomAttributes.Add(attrDecl);
            }

            ctdecl.Members.Add(cmf);
        }

        /// <summary>
        /// The type that a model names, by its C# keyword (int, string, void, ...) or by its name.
        /// </summary>
        private CodeTypeReference GetTypeReference(string name)
        {
            // Each candidate is printed by the provider, for example typeof(int) as "int", and
            // compared to the name exactly and case-sensitively.
            foreach (Type type in new Type[] { typeof(void), typeof(object), typeof(string), typeof(bool), typeof(char), typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) })
            {
                if (_provider.GetTypeOutput(new CodeTypeReference(type)) == name)
                {
                    return new CodeTypeReference(type);
                }
            }
            // Any other name, such as a model class name or "Int32", is referenced as written.
            return new CodeTypeReference(name);
        }

        /// <summary>
        /// Generates the code of a interface.
        /// </summary>
        /// <param name="inf">The inf.</param>
        /// <param name="cNameSpace">The namespace</param>
        private void GenerateInterface(Interface inf, CodeNamespace cNameSpace)
        {
            if (inf == null)
            {
                throw new ArgumentNullException("inf");
            }
            if (cNameSpace == null)
            {
                throw new ArgumentNullException("cNameSpace");
            }
            CodeTypeDeclaration ctd = new CodeTypeDeclaration(inf.Name);
            ctd.TypeAttributes = System.Reflection.TypeAttributes.Public;
            // Interface methods get no attributes or statements, and no base types are added to
            // the interface.
            ctd.IsInterface = true;

            foreach (InterfaceOperation op in inf.Operations)
            {
                CodeMemberMethod method = new CodeMemberMethod();
                method.Name = op.Name;
                method.ReturnType = GetTypeReference(op.Type);

                ctd.Members.Add(method);

            }
            cNameSpace.Types.Add(ctd);
        }

        #endregion
    }
}
