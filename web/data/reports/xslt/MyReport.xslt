<?xml version="1.0" encoding="utf-8"?>
<!-- ReportingChannel.ReportQueries: each saved query's result (Queries/QueryResult/@queryName, its rows tables/table
     with their fields) as a heading and an HTML table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/">
    <html>
      <head><title>Queries</title></head>
      <body>
        <xsl:for-each select="Queries/QueryResult">
          <h2><xsl:value-of select="@queryName" /></h2>
          <table>
            <tr><xsl:for-each select=".//fields/field"><th><xsl:value-of select="@fieldlabel" /></th></xsl:for-each></tr>
            <xsl:for-each select=".//tables/table">
              <tr><xsl:for-each select="field"><td><xsl:value-of select="." /></td></xsl:for-each></tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
