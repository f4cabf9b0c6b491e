/*
 * Form action kinds; Undefind is zero, so an unset field reads Undefind.
 */
namespace MobileFramework.Core;

public enum FormActionType
{
    Undefind,
    ShowData,
    InsertData,
    UpdateData,
    DeleteData
}
