// The start: it does the host's part, as the Unity player would. It registers the scenes and prefabs, keeps
// PlayerPrefs in the user's config folder, opens StartScene (or the scene named as the first argument) and
// hands standard input to the stand-in's loop.
using System;
using System.IO;
using UnityEngine;

Scenes.Register();
Engine.DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), Application.identifier);
Engine.Open(args.Length > 0 ? args[0] : "StartScene");
Engine.Run(Console.In);
