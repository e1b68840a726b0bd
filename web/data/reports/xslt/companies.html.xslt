<?xml version="1.0" encoding="utf-8"?>
<!-- The companies of a query data source (report/tables/table, fields by id: 2 company, 8 city, 5 country) as an HTML table (CompaniesList.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/">
    <html>
      <head><title>Companies</title></head>
      <body>
        <table>
          <tr><th>Company</th><th>City</th><th>Country</th></tr>
          <xsl:for-each select="//table[@tableshort='FI']">
            <tr><td><xsl:value-of select="field[@fid='2']" /></td><td><xsl:value-of select="field[@fid='8']" /></td><td><xsl:value-of select="field[@fid='5']" /></td></tr>
          </xsl:for-each>
        </table>
        <p><xsl:value-of select="count(//table[@tableshort='FI'])" /> companies</p>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
