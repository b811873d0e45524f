using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace GalsaDex.Framework.Common.Scripting
{
	/// <summary>
	/// Compiles one C# expression to a method that returns it as the given type, and runs it.
	/// </summary>
	public class Evaluator
	{
		private MethodInfo _method = null;

		/// <summary>
		/// Throws when the expression does not compile, with the compiler's messages.
		/// </summary>
		public void Compile(string expression, Type resultType)
		{
			string source =
				"public static class GalsaDexExpression {\n" +
				"    public static object Run() { return (" + resultType.FullName + ")(" + expression + "\n); }\n" +
				"}\n";

			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateInMemory = true;
			parameters.GenerateExecutable = false;
			parameters.ReferencedAssemblies.Add("System.dll");

			using (CSharpCodeProvider provider = new CSharpCodeProvider())
			{
				CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
				if (results.Errors.HasErrors)
				{
					StringBuilder messages = new StringBuilder();
					foreach (CompilerError error in results.Errors)
					{
						if (!error.IsWarning)
							messages.AppendLine(error.ErrorText);
					}
					throw new ArgumentException("The expression '" + expression + "' is not valid: " + messages.ToString().Trim());
				}
				_method = results.CompiledAssembly.GetType("GalsaDexExpression").GetMethod("Run");
			}
		}

		/// <summary>
		/// The value of the expression last compiled.
		/// </summary>
		public object Run()
		{
			if (_method == null)
				throw new InvalidOperationException("No expression has been compiled.");

			return _method.Invoke(null, null);
		}
	}
}
