/*
 * Interactable button that adds nothing to its WelrinorButtonInteractable base.
 */
using UnityEngine;
using Welrinor;
using Google2u;

public class LifePurchasedButton : WelrinorButtonInteractable
{
}
