/*
 * Empty singleton component; it adds no members to its AppSingleton base.
 */
using System.Json;
using Libs;
using UnityEngine;

public class IAPManager : AppSingleton<IAPManager>
{
}
