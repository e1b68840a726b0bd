<?xml version="1.0" encoding="utf-8"?>
<!-- The companies of a query data source (report/tables/table, fields by id: 2 company, 8 city, 5 country) as an iText document that update.PlugIns.Reporting.Pdf's PDF transformer lays out (CompaniesPdf.xml). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <itext>
      <paragraph size="16">Companies</paragraph>
      <xsl:for-each select="//table[@tableshort='FI']">
        <paragraph><xsl:value-of select="field[@fid='2']" />, <xsl:value-of select="field[@fid='8']" /> (<xsl:value-of select="field[@fid='5']" />)</paragraph>
      </xsl:for-each>
    </itext>
  </xsl:template>
</xsl:stylesheet>
