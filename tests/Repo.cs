/*
 * Finds the repository root by walking up from the test run's base folder to the first folder
 * holding Directory.Build.props, and throws DirectoryNotFoundException if none has it.
 */
using System;
using System.IO;

/// <summary>Finds the repository's root from the test run's folder.</summary>
internal static class Repo
{
    public static string Root
    {
        get
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Directory.Build.props"))) dir = dir.Parent;
            return dir?.FullName ?? throw new DirectoryNotFoundException("repository root");
        }
    }
}
