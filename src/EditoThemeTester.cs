/*
 * Empty singleton component built on WelrinorSingletonSafe; it adds no members of its own.
 */
using UnityEngine;
using Welrinor;

public class EditoThemeTester : WelrinorSingletonSafe<EditoThemeTester> {

}
