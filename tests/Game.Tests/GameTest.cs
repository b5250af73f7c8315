using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts the game as the host does, through its scenes and commands, in a
/// data folder of its own, with the game's and the stand-ins' static state as the program starts.
/// </summary>
public abstract class GameTest : IDisposable
{
	private static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = InitialStatics();

	protected readonly StringWriter output = new StringWriter();

	protected readonly HostCommands host;

	private readonly string dataFolder;

	protected GameTest()
	{
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
		{
			// Collections are copied, so what one test adds is gone in the next.
			bool collection = pair.Value is ICollection && !(pair.Value is Array);
			pair.Key.SetValue(null, collection ? Activator.CreateInstance(pair.Value.GetType(), pair.Value) : pair.Value);
		}
		dataFolder = Directory.CreateTempSubdirectory("game-test").FullName;
		Application.persistentDataPath = dataFolder;
		host = new HostCommands(output);
	}

	/// <summary>
	/// Loads Preload and runs frames until the world map is up, as the host's start does.
	/// </summary>
	protected void Boot()
	{
		host.Boot();
	}

	/// <summary>
	/// Runs host commands and gives what they printed.
	/// </summary>
	protected string Run(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			host.Run(line);
		}
		return output.ToString().Substring(start);
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(dataFolder, true);
	}

	/// <summary>
	/// Every settable static field of the game and of the service stand-ins, with the closed generic
	/// bases (the singletons), as it stands before the game first runs.
	/// </summary>
	private static List<KeyValuePair<FieldInfo, object>> InitialStatics()
	{
		List<Type> types = new List<Type>(typeof(Session).Assembly.GetTypes());
		foreach (Type type in typeof(GameServer.Server).Assembly.GetTypes())
		{
			if (type.Namespace != null && !type.Namespace.StartsWith("UnityEngine") && type.Namespace != "TMPro")
			{
				types.Add(type);
			}
		}
		HashSet<Type> seen = new HashSet<Type>();
		List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type start in types)
		{
			for (Type type = start; type != null && type.Assembly != typeof(object).Assembly; type = type.BaseType)
			{
				if (type.ContainsGenericParameters || !seen.Add(type))
				{
					continue;
				}
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
					}
				}
			}
		}
		return statics;
	}
}
