// Stand-in for the CRM 2011 form window that opens the page: builds Xrm.Page from a form file.
function openForm(form, serverUrl) {
  var controls = form.controls.map(function (c) {
    var attribute = c.attribute && {
      getName: function () { return c.name; },
      getAttributeType: function () { return c.attribute.type; },
      getValue: function () { return c.attribute.value; },
      setValue: function (value) { c.attribute.value = value; }
    };
    return {
      getName: function () { return c.name; },
      getControlType: function () { return c.type; },
      getLabel: function () { return c.label; },
      getVisible: function () { return c.visible !== false; },
      getAttribute: function () { return attribute || null; }
    };
  });
  return {
    form: form,
    Xrm: { Page: {
      data: { entity: {
        getEntityName: function () { return form.entityName; },
        getId: function () { return form.id; }
      } },
      ui: { controls: {
        getLength: function () { return controls.length; },
        get: function (i) { return controls[i]; }
      } },
      context: { getServerUrl: function () { return serverUrl; } }
    } }
  };
}
