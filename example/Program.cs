/*
 * Loads args[0] as a settings file, then prints each later key's value.
 */
using System;
using iutility;

Properties.Load(args[0]);
for (int i = 1; i < args.Length; i++)
    Console.WriteLine(args[i] + "=" + Properties.Get(args[i]));
