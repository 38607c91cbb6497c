/*
 * Lets a user copy field values from records chosen in lookup fields on the window that opened
 * this page into that window's own form fields. On load, the page reads the opener's Xrm.Page,
 * keeps every form control and lists the visible lookups that hold a value in MappingGrid. Each
 * submit handler starts an asynchronous chain for each selected row. MapAttribute fetches the
 * attribute maps from the lookup's entity to the form's entity, and its callback queues
 * FillXrmPageControl to store them on the row. QueryByAttribute then reads the referenced record,
 * and FillMappedAttributes writes the values into matching form attributes. Results go through
 * Dispatcher, and the close-and-submit path shuts the window once every selected row is populated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Diagnostics;
using AttributeMapping_SL.CrmSDK;

namespace AttributeMapping_SL
{
  public partial class MainPage : UserControl
  {
    /// <summary>
    /// Logical name of the entity on the opener's form, set once in LoadLookupData and used by
    /// MapAttribute as the target entity of the maps.
    /// </summary>
    private string _lookupTargetEntityLogicalName { get; set; }
    /// <summary>
    /// Every control on the opener's form, not just lookups; FillMappedAttributes scans this list
    /// to find the control whose attribute a map targets.
    /// </summary>
    List<ScriptObject> _controlList = new List<ScriptObject>();

    /// <summary>
    /// One grid row per populated lookup on the opener's form, plus the maps and the population
    /// state gathered for it during a submit.
    /// </summary>
    public class XrmPageControl
    {
      public string LookupLabel { get; set; }
      public string LookupAttributeDisplayValue { get; set; }
      public string LookupAttributeLogicalName { get; set; }
      public string LookupId { get; set; }
      public string LookupSourceEntityLogicalName { get; set; }
      /// <summary>
      /// Only rows with this true are processed by the submit handlers and counted by the close
      /// check in FillMappedAttributes.
      /// </summary>
      public bool IsSelected { get; set; }

      private List<AttributeMap> _mappings = new List<AttributeMap>();
      /// <summary>
      /// Filled by FillXrmPageControl one map at a time and read by FillMappedAttributes; entries
      /// are appended, never cleared.
      /// </summary>
      public List<AttributeMap> Mappings { get { return _mappings; } set { _mappings = value; } }

      private bool _isUIPopulated = false;
      /// <summary>
      /// Set true when the row's values have been written, or when no usable maps were found, so
      /// the close check does not wait on it.
      /// </summary>
      public bool IsUIPopulated { get { return _isUIPopulated; } set { _isUIPopulated = value; } }
    }

    /// <summary>
    /// One source-to-target attribute pair taken from an attribute map record.
    /// </summary>
    public class AttributeMap
    {
      public string SourceAttributeLogicalName { get; set; }
      public string TargetAttributeLogicalName { get; set; }
      public string AttributeValue { get; set; }
    }

    public MainPage()
    {
      InitializeComponent();
      LoadLookupData();
    }

    private void LoadLookupData()
    {
      // The page needs an opener window that exposes the form API as its Xrm property.
      var parentWindow = HtmlPage.Window.GetProperty("opener") as ScriptObject;
      dynamic xrm = parentWindow.GetProperty("Xrm") as ScriptObject;
      _lookupTargetEntityLogicalName = xrm.Page.data.entity.getEntityName();

      string _entityId = xrm.Page.data.entity.getId();

      // getLength returns a script number, so it is cast to int before the loop bound.
      int _numControls = (int)xrm.Page.ui.controls.getLength();
      List<XrmPageControl> xrmPageControlList = new List<XrmPageControl>();
      for (int i = 0; i < _numControls; i++)
      {
        ScriptObject control = (ScriptObject)xrm.Page.ui.controls.get(i);
        // Every control is kept, whatever its type or visibility, because mapped targets can be
        // any field type.
        _controlList.Add(control);        

        if ((string)control.Invoke("getControlType", new object[] { }) == "lookup")
        {
          if ((bool)control.Invoke("getVisible", new object[] { }))
          {
            var attribute = control.Invoke("getAttribute", new object[] { }) as ScriptObject;

            if (attribute != null)
            {
              dynamic lookupValue = attribute.Invoke("getValue", new object[] { }) as ScriptObject;
              if(lookupValue != null)
              {
                // A lookup value is an array of references; only its first entry becomes a row.
                if (lookupValue[0] != null)
                {
                  XrmPageControl xCtrl = new XrmPageControl();
                  xCtrl.LookupSourceEntityLogicalName = (string)lookupValue[0].entityType;
                  xCtrl.LookupId = (string)lookupValue[0].id;
                  xCtrl.LookupAttributeDisplayValue = (string)lookupValue[0].name;
                  xCtrl.LookupLabel = (string)control.Invoke("getLabel", new object[] { });
                  xCtrl.LookupAttributeLogicalName = (string)attribute.Invoke("getName", new object[] {});

                  xrmPageControlList.Add(xCtrl);
                }
              }              
            }
          }
        }
      }

      // The grid's ItemsSource is the single row list that the handlers and the fill methods later
      // cast back and search.
      MappingGrid.ItemsSource = xrmPageControlList;
    }


    private void buttonSubmit_Click(object sender, RoutedEventArgs e)
    {
      MsgTextBox.Visibility = System.Windows.Visibility.Visible;
      // Cleared so that FillMappedAttributes leaves the window open after filling.
      _submitAndClose = false;
      List<XrmPageControl> xrmPageControlList = (List<XrmPageControl>)MappingGrid.ItemsSource;

      MsgTextBox.Text = "Trace: " + Environment.NewLine;

      foreach (XrmPageControl x in xrmPageControlList)
      {
        if (x.IsSelected)
        {
          // Copied into a local so that the queued lambda writes this row's name and not a later
          // one.
          string str = x.LookupSourceEntityLogicalName;
          Dispatcher.BeginInvoke( () => {MsgTextBox.Text += str + Environment.NewLine;});
          MapAttribute(x);
        }
      }
    }

		/// <summary>
		/// Shared between the two submit handlers and FillMappedAttributes, which reads it only
		/// after the asynchronous calls finish.
		/// </summary>
		bool _submitAndClose = false;
    private void buttonSubmitNClose_Click(object sender, RoutedEventArgs e)
    {
      MsgTextBox.Visibility = System.Windows.Visibility.Collapsed;
      // Set before any query starts, so every FillMappedAttributes call made for this submit sees
      // it.
      _submitAndClose = true;
      List<XrmPageControl> xrmPageControlList = (List<XrmPageControl>)MappingGrid.ItemsSource;

      MsgTextBox.Text = "Trace: " + Environment.NewLine;

      foreach (XrmPageControl x in xrmPageControlList)
      {
        if (x.IsSelected)
        {
          string str = x.LookupSourceEntityLogicalName;
          Dispatcher.BeginInvoke(() => { MsgTextBox.Text += str + Environment.NewLine; });
					MapAttribute(x);
        }
      }		
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e)
    {
      // Closes the browser window hosting this page without writing anything.
      HtmlPage.Window.Invoke("close", new object[] { });
    }

    private void MapAttribute(XrmPageControl x)
    {
      // Builds a RetrieveMultiple over attribute maps, ordered by source attribute name, and joins
      // each map to its entity map.
      QueryExpression query1 = new QueryExpression()
      {
        EntityName = "attributemap",

        ColumnSet = new ColumnSet()
        {
          Columns = new System.Collections.ObjectModel.ObservableCollection<string>(
            new string[] { "sourceattributename", "targetattributename", "issystem", "componentstate", "parentattributemapid" }
              ) 
        },
        Orders =
          new System.Collections.ObjectModel.ObservableCollection<OrderExpression> {
            new OrderExpression 
            { 
              AttributeName = "sourceattributename", 
              OrderType = OrderType.Ascending 
            }
          },
      };

      // The join keeps only maps whose entity map runs from the lookup's entity type to the form's
      // entity; if the form shows entity T and the lookup points at S, only S-to-T maps return.
      LinkEntity link1 = new LinkEntity();
      link1.LinkFromEntityName = "attributemap";
      link1.LinkFromAttributeName = "entitymapid";
      link1.LinkToEntityName = "entitymap";
      link1.LinkToAttributeName = "entitymapid";
      // The alias prefixes the linked columns, so the callback reads "EntityMap.sourceentityname".
      link1.EntityAlias = "EntityMap";
      link1.Columns = new ColumnSet();
      link1.Columns.Columns = new System.Collections.ObjectModel.ObservableCollection<string>(
        new string[] { "sourceentityname", "targetentityname" }
      );

      link1.LinkCriteria = new FilterExpression();
      link1.LinkCriteria.Conditions.Add(new ConditionExpression()
      {
        AttributeName = "targetentityname",
        Operator = ConditionOperator.Equal,
        Values = new System.Collections.ObjectModel.ObservableCollection<object>
        (
          new object[] { _lookupTargetEntityLogicalName }
        )
      });
      link1.LinkCriteria.Conditions.Add(new ConditionExpression()
      {
        AttributeName = "sourceentityname",
        Operator = ConditionOperator.Equal,
        Values = new System.Collections.ObjectModel.ObservableCollection<object>
        (
          new object[] { x.LookupSourceEntityLogicalName }
        )
      });

      // join entity map attribute names
      query1.LinkEntities = new System.Collections.ObjectModel.ObservableCollection<LinkEntity>();
      query1.LinkEntities.Add(link1);

      // Only the first page of up to 100 maps is requested.
      query1.PageInfo = new PagingInfo { Count = 100, PageNumber = 1, PagingCookie = null };

      var request = new OrganizationRequest() { RequestName = "RetrieveMultiple" };
      request["Query"] = query1;

      var orgService = SilverlightUtility.GetSoapService();
      // The service is passed as AsyncState so the callback can call EndExecute on it; the row is
      // captured by the lambda.
      orgService.BeginExecute(request, r => MapAttribute_ClickCallback(r, x), orgService);
    }


    /// <summary>
    /// Get the value of the field 'sourceattributename' from AttributeMap
    /// Construct attribute name query
    /// Construct QueryByAttribute of the underlying source entity
    /// </summary>
    /// <param name="result"></param>
    private void MapAttribute_ClickCallback(IAsyncResult result, XrmPageControl x)
    {
      try
      {
        var response = ((IOrganizationService)result.AsyncState).EndExecute(result);
        var results = (EntityCollection)response["EntityCollection"];
        // With no maps the row counts as populated, so it cannot block the close check.
        if (results == null || results.Entities.Count == 0)
        {
          x.IsUIPopulated = true;
					return;
        }
        var col = new ColumnSet();
        string sourceEntityLogicalName = string.Empty;
        // Keeps maps that have no parent and are not named as the parent of another returned map;
        // with A (no parent), B (parent A) and C (no parent), A and B drop and only C remains.
        var attributeMaps = results.Entities
                    .Where(e => !results.Entities
                                  .Where(p => p.GetAttributeValue<EntityReference>("parentattributemapid") != null)
                                  .Select(p => p.GetAttributeValue<EntityReference>("parentattributemapid").Id)
                                  .Contains(e.Id) && e.GetAttributeValue<EntityReference>("parentattributemapid") == null);

        Dispatcher.BeginInvoke(() => { MsgTextBox.Text += "Columns: "; });

        // The filter is deferred, so it is evaluated here and again by the foreach.
        if (attributeMaps.ToList().Count > 0)
        {
          foreach (var resultObj in attributeMaps)
          {
            // The join fixes the source entity, so every map carries the same name and the last
            // one read is used.
            sourceEntityLogicalName = resultObj.GetAttributeValue<AliasedValue>("EntityMap.sourceentityname").Value.ToString();

            var sourceColName = resultObj.GetAttributeValue<string>("sourceattributename");
            var targetColName = resultObj.GetAttributeValue<string>("targetattributename");

            // Each mapped source attribute becomes a column of the record query below.
            col.Columns.Add(sourceColName);

            Dispatcher.BeginInvoke( ()=> { MsgTextBox.Text += sourceColName + " | "; });
            // These are queued before the record query below, so the dispatcher runs them
            // first and each control's Mappings list is complete before FillMappedAttributes reads
            // it.
            Dispatcher.BeginInvoke(() => { FillXrmPageControl(x, sourceColName, targetColName); });
          }

					Dispatcher.BeginInvoke( () => { MsgTextBox.Text += Environment.NewLine + sourceEntityLogicalName; });

          // The record query is built here, and QueryByAttribute adds the key condition before
          // sending it.
          var query = new QueryByAttribute
          {
            EntityName = sourceEntityLogicalName,
            ColumnSet = col
          };

          // Runs on the UI thread, after the FillXrmPageControl calls queued above.
          Dispatcher.BeginInvoke(() => { QueryByAttribute(query, sourceEntityLogicalName, x); });
        }
        else x.IsUIPopulated = true;
      }
      catch (Exception ex)
      {
        // Failures in EndExecute or in reading the maps are reported to the trace box, and the row
        // stays unpopulated.
        Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + ex.Message; });
      }
    }

    private void QueryByAttribute(QueryByAttribute query2, string sourceEntityLogicalName, XrmPageControl x)
    {
      // The key attribute is taken as the entity name plus "id", so entity "x" is matched on "xid"
      // equal to the lookup's id.
      query2.Attributes.Add(sourceEntityLogicalName + "id");
      query2.Values.Add(x.LookupId);

      Dispatcher.BeginInvoke(()=>{ MsgTextBox.Text += Environment.NewLine + "LookupId : " + x.LookupId;});
                            
      query2.PageInfo = new PagingInfo { Count = 100, PageNumber = 1, PagingCookie = null };
      var request2 = new OrganizationRequest() { RequestName = "RetrieveMultiple" };
      request2["Query"] = query2;
      var orgService = SilverlightUtility.GetSoapService(); 
      // The same AsyncState pattern as MapAttribute, carrying the row to the record callback.
      orgService.BeginExecute(request2, r => QueryByAttribute_Callback(r, x), orgService);
    }

    /// <summary>
    /// Get a list of the attribute names from the source entity
    /// </summary>
    /// <param name="result"></param>
    private void QueryByAttribute_Callback(IAsyncResult result, XrmPageControl x)
    {
      try
      {
        var response = ((IOrganizationService)result.AsyncState).EndExecute(result);
        var results = (EntityCollection)response["EntityCollection"];
        
        // Only the first returned record is used; if no record is returned, the exception goes to
        // the catch below and is traced.
        var entity = results.Entities[0];
        Dispatcher.BeginInvoke(() => { FillMappedAttributes(entity, x); });
      }
      catch (Exception ex)
      {
        Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + ex.Message; });
      }
    }

    /// <summary>
    /// Appends one source/target map to the row in the grid list that is the same object as x,
    /// found by reference comparison.
    /// </summary>
    private void FillXrmPageControl(XrmPageControl x, string sourceAttributeName, string targetAttributeName)
    {
      Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + "FillXrmPageControl : Attribute Maps"; });
      List<XrmPageControl> xrmPageControlList = (List<XrmPageControl>)MappingGrid.ItemsSource;

      foreach (XrmPageControl xCtrl in xrmPageControlList)
      {
        if (xCtrl == x)
        {
          AttributeMap aMap = new AttributeMap();
          aMap.SourceAttributeLogicalName = sourceAttributeName;
          aMap.TargetAttributeLogicalName = targetAttributeName;
          Dispatcher.BeginInvoke( () => { MsgTextBox.Text += Environment.NewLine + sourceAttributeName + " | " + targetAttributeName; });
          xCtrl.Mappings.Add(aMap);
          // Only the row that asked for the maps gets them, and its own record is read.
          break;
        }
      }
    }

    /// <summary>
    /// Writes the record's mapped values into this row's target fields, then decides whether to
    /// close: the window closes only in close mode and when no selected row is still unpopulated.
    /// With rows A and B selected and A's record arriving first, B still blocks; B's arrival then
    /// closes the window.
    /// </summary>
    private void FillMappedAttributes(Entity e, XrmPageControl x)
    {
      List<XrmPageControl> xrmPageControlList = (List<XrmPageControl>)MappingGrid.ItemsSource;
			bool _shouldCloseForm = true;

      // There may be masters of masters, so iterate through all attributes (all underlying entities) mapped on the form
      foreach (XrmPageControl pCtrl in xrmPageControlList)
      {
        string EntityLogicalName = pCtrl.LookupSourceEntityLogicalName;        
        if (pCtrl == x)
        {          
          Dispatcher.BeginInvoke (() => { MsgTextBox.Text += Environment.NewLine + "SourceEntityLogicalName: " + EntityLogicalName + " | e.LogicalName: " + e.LogicalName; });
          // Marked before writing, so the check at the bottom of the loop never counts this row as
          // pending.
          pCtrl.IsUIPopulated = true;          
          // Within a single target entity, iterate through the Attribute Maps
          foreach (AttributeMap aMap in pCtrl.Mappings)
          {
            // Iterate through the control on the current XRM page
            foreach (ScriptObject control in _controlList)
            {
              string controlName = string.Empty;
              string controlType = string.Empty;
              try
              {
                controlName = control.Invoke("getName", new object[] { }) as string;
                controlType = control.Invoke("getControlType", new object[] { }) as string;                
                // Only these control types are matched against maps; others are skipped.
                if (controlType == "standard" || controlType == "optionset" || controlType == "lookup")
                {
                  var attribute = control.Invoke("getAttribute", new object[] { }) as ScriptObject;
                  if (attribute != null)
                  {
                    string attributeValue = string.Empty;
                    var attributeName = attribute.Invoke("getName", new object[] { }) as string;

                    // Controls are matched by attribute logical name, so a map applies wherever
                    // its target attribute appears on the form.
                    if (attributeName == aMap.TargetAttributeLogicalName)
                    {
                      var attributeType = attribute.Invoke("getAttributeType", new object[] { }) as string;
                      Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + attributeName + " | " + attributeType + " | "; });
                      // When the record lacks the source attribute, nothing is set and an empty
                      // value is traced.
                      if (e.Attributes.ContainsKey(aMap.SourceAttributeLogicalName))
                      {
                        switch (attributeType)
                        {
                          case "boolean":
                            attributeValue = e.GetAttributeValue<bool>(aMap.SourceAttributeLogicalName).ToString();
                            // The value is turned into a string and parsed back, so a real Boolean
                            // is passed to setValue.
                            attribute.Invoke("setValue", new object [] { bool.Parse( attributeValue) });
                            break;
                          case "datetime":
                            // Date and lookup targets are matched and traced, but no value is
                            // written.
                            break;
                          case "decimal":
                            attributeValue = e.GetAttributeValue<decimal>(aMap.SourceAttributeLogicalName).ToString();
                            // The value string is passed through the window's script Number
                            // function so setValue receives a script number.
                            attribute.Invoke("setValue", new object[] { HtmlPage.Window.Invoke("Number", new object[] { attributeValue })});
                            break;
                          case "double":
                            attributeValue = e.GetAttributeValue<double>(aMap.SourceAttributeLogicalName).ToString();
                            attribute.Invoke("setValue", new object[] { HtmlPage.Window.Invoke("Number", new object[] { attributeValue }) });
                            break;
                          case "money":
                            attributeValue = e.GetAttributeValue<Money>(aMap.SourceAttributeLogicalName).Value.ToString();
                            attribute.Invoke("setValue", new object[] { HtmlPage.Window.Invoke("Number", new object[] { attributeValue }) });
                            break;
                          case "optionset":
                            // An option set is written as its integer value.
                            attributeValue = e.GetAttributeValue<OptionSetValue>(aMap.SourceAttributeLogicalName).Value.ToString();
                            attribute.Invoke("setValue", new object[] { HtmlPage.Window.Invoke("Number", new object[] { attributeValue }) });
                            break;
                          case "integer":
                            attributeValue = e.GetAttributeValue<int>(aMap.SourceAttributeLogicalName).ToString();
                            // Integers go through the script parseInt function instead of Number.
                            attribute.Invoke("setValue", new object[] { HtmlPage.Window.Invoke("parseInt", new object[] { attributeValue }) });
                            break;
                          case "lookup":
                            break;
                          case "memo": //multiline
                            attributeValue = e.GetAttributeValue<string>(aMap.SourceAttributeLogicalName).ToString();
                            attribute.Invoke("setValue", new object[] { attributeValue });
                            break;
                          case "string":
                            attributeValue = e.GetAttributeValue<string>(aMap.SourceAttributeLogicalName).ToString();
                            attribute.Invoke("setValue", new object[] { attributeValue });
                            break;
                        }
                      }
                      Dispatcher.BeginInvoke(() => { MsgTextBox.Text += attributeValue; });
                      // Only the first control bound to the target attribute is handled for each
                      // map.
                      break; // exit for loop after the target control is found
                    }

                  }
                }
              }
              catch (Exception Ex)
              {
                // An error on one control is traced with its type and name, and scanning moves on
                // to the next control.
                Dispatcher.BeginInvoke(() =>
                {
                  MsgTextBox.Text += Environment.NewLine + " controlType: " + controlType + " | controlName: " + controlName + " | " + Ex.Message;
                });
              }
            }
          }
        }

        // If there were any PreClose mappings, then set _shouldCloseForm bit to false 
        // to ensure that the subordinate record does not close until all PreClose mappings are populated.        
        if (!pCtrl.IsUIPopulated && pCtrl.IsSelected)
        {
          // Any selected row still waiting for its record keeps the window open.
          _shouldCloseForm = false;
          Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + _shouldCloseForm.ToString(); });
        }
      }

      if (_submitAndClose && _shouldCloseForm)
      {
        Dispatcher.BeginInvoke(() => { MsgTextBox.Text += Environment.NewLine + "Closing The Form"; });
        // Runs only in the callback that completes the last pending selected row.
        HtmlPage.Window.Invoke("close", new object[] { });  
      }

    } // End FillMappedAttributes   
  }
}
