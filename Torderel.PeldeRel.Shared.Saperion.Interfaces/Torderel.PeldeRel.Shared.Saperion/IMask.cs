/*
 * A mask (form) of the archive client: its fields and controls, the document it indexes, its searches and its buttons.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    /// <summary>
    /// A mask's fields are reached in two ways: by name through SetField and Field, whose overloads
    /// add an int limit or a lookup field, or by the int id that FieldId returns, which Enable,
    /// Recalc and SetString take. Document gives the IDocument of the mask, and Cursor,
    /// SearchCursor and the SearchSqlCursor overloads give ICursor results. Forward takes a
    /// BasketType and a user name, while Ok, Cancel and Ignore take no arguments.
    /// </summary>
    public interface IMask
    {
        string Acl { get; }
        MaskType Type { get; }
        string DbName { get; }
        IDocument Document { get; }
        string Name { get; }
        ISaperionCollection Controls { get; }
        string Selected { get; }
        ICursor Cursor { get; }
        void Cancel();
        void Enable(int fieldId, bool enabled);
        int FieldId(string fieldName);
        int FieldId(string fieldName, FieldLimits limit);
        void Forward(BasketType basket, string user);
        void Ignore();
        void SelectTemplate(bool forSave);
        void LoadTemplate(string template);
        void SaveTemplate(string template);
        void Ocr();
        void Ok();
        void PushButton(int buttonId);
        void Recalc(int fieldId);
        void RefreshList();
        void RefreshList(bool all);
        void Search();
        ICursor SearchCursor();
        ICursor SearchSqlCursor(string query);
        ICursor SearchSqlCursor(string query, bool useField);
        void SetFocus();
        void SetString(int fieldId, string value);
        void SearchSql(string query, bool useField);
        void SetField(string fieldName, string content);
        void SetField(string fieldName, string content, int limit);
        string Field(string fieldName);
        string Field(string fieldName, int limit);
        string Field(string fieldName, int limit, string lookupField);
        string Field(string fieldName, string lookupField);
        void SaveAsXml();
    }
}
