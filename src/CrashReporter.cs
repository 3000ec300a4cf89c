/*
 * Declares CrashReporter as a WelrinorSingleton subclass adding no members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;

public class CrashReporter : WelrinorSingleton<CrashReporter> {}
