/*
 * Serializable user roles with fixed values, from Player as 0 through PCSS as 3.
 */
using System;

[Serializable]
public enum UserRole
{
    Player = 0,
    Redactor = 1,
    Admin = 2,
    PCSS = 3
}
