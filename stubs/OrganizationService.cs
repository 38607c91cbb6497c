// Stand-in for the CRM 2011 Organization service: a SOAP endpoint on 127.0.0.1 that answers
// Execute/RetrieveMultiple from a data file of records, the way CRM does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml;
using AttributeMapping_SL.CrmSDK;

namespace AttributeMapping_SL.Host
{
  [DataContract(Name = "Execute", Namespace = "http://schemas.microsoft.com/xrm/2011/Contracts/Services")]
  class Execute
  {
    [DataMember] public OrganizationRequest request;
  }

  [DataContract(Name = "ExecuteResponse", Namespace = "http://schemas.microsoft.com/xrm/2011/Contracts/Services")]
  class ExecuteResponse
  {
    [DataMember] public OrganizationResponse ExecuteResult;
  }

  public class OrganizationService
  {
    readonly Dictionary<string, List<Entity>> records = new Dictionary<string, List<Entity>>();
    readonly HttpListener listener = new HttpListener();

    public OrganizationService(string dataFile)
    {
      foreach (var table in JsonDocument.Parse(File.ReadAllText(dataFile)).RootElement.EnumerateObject())
        records[table.Name] = table.Value.EnumerateArray().Select(row =>
        {
          var entity = new Entity { LogicalName = table.Name, Id = Guid.Parse(row.GetProperty(table.Name + "id").GetString()) };
          foreach (var column in row.EnumerateObject())
            entity.Attributes[column.Name] = column.Name == table.Name + "id" ? entity.Id : Value(column.Value);
          return entity;
        }).ToList();
      var port = new TcpListener(IPAddress.Loopback, 0);
      port.Start();
      Url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
      port.Stop();
      listener.Prefixes.Add(Url + "/XRMServices/2011/Organization.svc/web/");
      listener.Start();
      Task.Run(() => { while (listener.IsListening) Answer(listener.GetContext()); });
    }

    public string Url { get; }

    public void Stop()
    {
      listener.Close();
    }

    // A data file value: a string, a number, true/false, or an object that names a CRM type,
    // {"money": 1.5}, {"optionset": 2}, {"decimal": 1.5}, {"lookup": "account", "id": "..."}.
    static object Value(JsonElement v)
    {
      if (v.ValueKind == JsonValueKind.String) return v.GetString();
      if (v.ValueKind == JsonValueKind.Number) return v.TryGetInt32(out var i) ? i : (object)v.GetDouble();
      if (v.ValueKind != JsonValueKind.Object) return v.GetBoolean();
      var typed = v.EnumerateObject().First();
      switch (typed.Name)
      {
        case "money": return new Money { Value = typed.Value.GetDecimal() };
        case "optionset": return new OptionSetValue { Value = typed.Value.GetInt32() };
        case "decimal": return typed.Value.GetDecimal();
        default: return new EntityReference { LogicalName = typed.Value.GetString(), Id = Guid.Parse(v.GetProperty("id").GetString()) };
      }
    }

    void Answer(HttpListenerContext context)
    {
      var request = Message.CreateMessage(XmlReader.Create(context.Request.InputStream), int.MaxValue, MessageVersion.Soap11).GetBody<Execute>().request;
      var response = new OrganizationResponse();
      // Every request is answered as a RetrieveMultiple of its Query parameter, whatever its
      // RequestName, whereas CRM handles each request according to its RequestName.
      response.Results["EntityCollection"] = RetrieveMultiple(request["Query"]);
      context.Response.ContentType = "text/xml; charset=utf-8";
      using (var writer = XmlWriter.Create(context.Response.OutputStream))
        Message.CreateMessage(MessageVersion.Soap11, null, new ExecuteResponse { ExecuteResult = response }).WriteMessage(writer);
      context.Response.Close();
    }

    EntityCollection RetrieveMultiple(object query)
    {
      var expression = query as QueryExpression;
      var byAttribute = query as QueryByAttribute;
      var name = expression?.EntityName ?? byAttribute.EntityName;
      var rows = Rows(name).Where(row => byAttribute == null || byAttribute.Attributes.Select((a, i) => Same(Get(row, a), byAttribute.Values[i])).All(same => same));
      // Each order sorts the rows again with a stable sort, so with several orders the last one
      // ranks first, whereas CRM ranks by the first order.
      foreach (var order in expression?.Orders ?? Enumerable.Empty<OrderExpression>())
        rows = rows.OrderBy(row => Key(Get(row, order.AttributeName)));
      var found = rows.Select(row => (row, entity: Pick(new Entity { Id = row.Id, LogicalName = name }, row, (expression?.ColumnSet ?? byAttribute.ColumnSet).Columns, "")));
      // Link criteria test each condition's attribute for equality with its first value and ignore
      // Operator, whereas CRM applies each condition's operator.
      foreach (var link in expression?.LinkEntities ?? Enumerable.Empty<LinkEntity>())
        found = found.SelectMany(f => Rows(link.LinkToEntityName)
          .Where(linked => Same(Get(f.row, link.LinkFromAttributeName), Get(linked, link.LinkToAttributeName))
            && link.LinkCriteria.Conditions.All(c => Same(Get(linked, c.AttributeName), c.Values[0])))
          .Select(linked => (f.row, Pick(f.entity, linked, link.Columns.Columns, link.EntityAlias + "."))));
      var page = expression?.PageInfo ?? byAttribute.PageInfo;
      if (page != null && page.Count > 0)
        found = found.Skip((page.PageNumber - 1) * page.Count).Take(page.Count);
      var result = new EntityCollection();
      foreach (var f in found) result.Entities.Add(f.entity);
      return result;
    }

    IEnumerable<Entity> Rows(string name)
    {
      return records.TryGetValue(name, out var rows) ? rows : Enumerable.Empty<Entity>();
    }

    // Only the asked-for columns that have a value; a linked entity's come as "alias.column".
    static Entity Pick(Entity entity, Entity row, IEnumerable<string> columns, string alias)
    {
      var picked = new Entity { Id = entity.Id, LogicalName = entity.LogicalName };
      foreach (var column in entity.Attributes) picked.Attributes.Add(column.Key, column.Value);
      foreach (var column in columns.Where(c => Get(row, c) != null))
        picked.Attributes[alias + column] = alias == "" ? Get(row, column) : new AliasedValue { Value = Get(row, column) };
      return picked;
    }

    static object Get(Entity row, string column)
    {
      return row.Attributes.TryGetValue(column, out var value) ? value : null;
    }

    // A reference or a GUID string matches the GUID that it holds.
    static object Key(object value)
    {
      return value is EntityReference r ? r.Id : value is string s && Guid.TryParse(s, out var g) ? g : value;
    }

    static bool Same(object a, object b)
    {
      return a != null && Equals(Key(a), Key(b));
    }
  }
}
