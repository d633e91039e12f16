/*
 * Adds no behaviour of its own; its type is what ActivateMenu looks for among the manager's
 * children.
 */
using UnityEngine;

public class AMMenu : AMInputElementBase
{
}
